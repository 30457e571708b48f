/*
 * Holds a small in-memory table: a column list plus rows, where each row is a string-keyed
 * dictionary whose indexer returns null for an absent column and adds the column on assignment.
 */
using System;
using System.Collections.Generic;

public class DataRow : Dictionary<string, object>
{
	public new object this[string column]
	{
		get
		{
			if (ContainsKey(column))
			{
				return base[column];
			}
			return null;
		}
		set
		{
			if (ContainsKey(column))
			{
				base[column] = value;
			}
			else
			{
				Add(column, value);
			}
		}
	}
}
public class DataTable
{
	public List<string> Columns { get; set; }

	public List<DataRow> Rows { get; set; }

	public DataRow this[int row]
	{
		get
		{
			return Rows[row];
		}
	}

	public DataTable()
	{
		Columns = new List<string>();
		Rows = new List<DataRow>();
	}

	public void AddRow(object[] values)
	{
		// Values map to columns by position, e.g. columns [id, name] with values [1, "a"] give the
		// row {id: 1, name: "a"}.
		if (values.Length != Columns.Count)
		{
			throw new IndexOutOfRangeException("The number of values in the row must match the number of column");
		}
		DataRow dataRow = new DataRow();
		for (int i = 0; i < values.Length; i++)
		{
			dataRow[Columns[i]] = values[i];
		}
		Rows.Add(dataRow);
	}

	public int Count()
	{
		return Rows.Count;
	}
}
