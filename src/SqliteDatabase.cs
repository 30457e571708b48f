/*
 * Calls the native sqlite3 library directly. Open stores the connection handle in _connection,
 * which every later call reads, so Open must come first and close last. execSQL runs SQL without
 * results, and compileStatement hands a prepared handle to a SQLiteStatement. query prepares,
 * steps and finalizes a statement while copying each row into a DataTable. Strings go out as
 * NUL-terminated UTF-8 and come back through Marshal.PtrToStringUTF8, and failures are read from
 * sqlite3_errmsg and thrown as SqliteException.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

public class SqliteDatabase
{
	/// <summary>
	/// SQLite result codes: 0 is success, 100 means a row is ready, and 101 means the statement has
	/// run to the end.
	/// </summary>
	private const int SQLITE_OK = 0;

	private const int SQLITE_ROW = 100;

	private const int SQLITE_DONE = 101;

	/// <summary>
	/// Column type codes from sqlite3_column_type; NULL, code 5, has no constant and falls to the
	/// default in columnValue.
	/// </summary>
	private const int SQLITE_INTEGER = 1;

	private const int SQLITE_FLOAT = 2;

	private const int SQLITE_TEXT = 3;

	private const int SQLITE_BLOB = 4;

	private IntPtr _connection;

	private string pathDB;

	[DllImport("sqlite3")]
	private static extern int sqlite3_open(byte[] filename, out IntPtr db);

	[DllImport("sqlite3")]
	private static extern int sqlite3_close(IntPtr db);

	[DllImport("sqlite3")]
	private static extern int sqlite3_exec(IntPtr db, byte[] sql, IntPtr callback, IntPtr arg, IntPtr errmsg);

	[DllImport("sqlite3")]
	private static extern int sqlite3_prepare_v2(IntPtr db, byte[] zSql, int nByte, out IntPtr stmHandle, IntPtr pzTail);

	[DllImport("sqlite3")]
	private static extern IntPtr sqlite3_errmsg(IntPtr db);

	[DllImport("sqlite3")]
	private static extern int sqlite3_step(IntPtr stmHandle);

	[DllImport("sqlite3")]
	private static extern int sqlite3_finalize(IntPtr stmHandle);

	[DllImport("sqlite3")]
	private static extern int sqlite3_column_count(IntPtr stmHandle);

	[DllImport("sqlite3")]
	private static extern IntPtr sqlite3_column_name(IntPtr stmHandle, int iCol);

	[DllImport("sqlite3")]
	private static extern int sqlite3_column_type(IntPtr stmHandle, int iCol);

	[DllImport("sqlite3")]
	private static extern long sqlite3_column_int64(IntPtr stmHandle, int iCol);

	[DllImport("sqlite3")]
	private static extern double sqlite3_column_double(IntPtr stmHandle, int iCol);

	[DllImport("sqlite3")]
	private static extern IntPtr sqlite3_column_text(IntPtr stmHandle, int iCol);

	[DllImport("sqlite3")]
	private static extern IntPtr sqlite3_column_blob(IntPtr stmHandle, int iCol);

	[DllImport("sqlite3")]
	private static extern int sqlite3_column_bytes(IntPtr stmHandle, int iCol);

	public SqliteDatabase(string path)
	{
		pathDB = path;
	}

	/// <summary>
	/// Returns true once the file is open; a failure throws SqliteException instead of returning
	/// false.
	/// </summary>
	public bool Open()
	{
		// The error text is read before sqlite3_close, because it comes from the handle that close
		// releases.
		if (sqlite3_open(toUtf8(pathDB), out _connection) != SQLITE_OK)
		{
			string message = errmsg();
			sqlite3_close(_connection);
			throw new SqliteException("Could not open database file: " + pathDB + ": " + message);
		}
		return true;
	}

	public void execSQL(string sql)
	{
		if (sqlite3_exec(_connection, toUtf8(sql), IntPtr.Zero, IntPtr.Zero, IntPtr.Zero) != SQLITE_OK)
		{
			throw new SqliteException(errmsg());
		}
	}

	/// <summary>
	/// This class keeps no reference to the prepared handle; it belongs to the returned statement.
	/// </summary>
	public SQLiteStatement compileStatement(string sql)
	{
		SQLiteStatement statement = new SQLiteStatement();
		statement.stmHandle = prepare(sql);
		return statement;
	}

	/// <summary>
	/// Reads every row into memory; values keep the type SQLite gives each one (long, double,
	/// string, byte[] or null).
	/// </summary>
	public DataTable query(string sql)
	{
		IntPtr stmHandle = prepare(sql);
		int columnCount = sqlite3_column_count(stmHandle);
		DataTable dataTable = new DataTable();
		for (int i = 0; i < columnCount; i++)
		{
			dataTable.Columns.Add(Marshal.PtrToStringUTF8(sqlite3_column_name(stmHandle, i)));
		}
		int result;
		// Stepping stops at the first code other than a row; only 101 means every row was read,
		// and anything else is an error.
		while ((result = sqlite3_step(stmHandle)) == SQLITE_ROW)
		{
			object[] values = new object[columnCount];
			for (int i = 0; i < columnCount; i++)
			{
				values[i] = columnValue(stmHandle, i);
			}
			dataTable.AddRow(values);
		}
		if (result != SQLITE_DONE)
		{
			// Read before finalizing so that it describes the failed step.
			string message = errmsg();
			sqlite3_finalize(stmHandle);
			throw new SqliteException(message);
		}
		sqlite3_finalize(stmHandle);
		return dataTable;
	}

	public void close()
	{
		sqlite3_close(_connection);
	}

	private IntPtr prepare(string sql)
	{
		IntPtr stmHandle;
		// A length of -1 makes SQLite read up to the NUL that toUtf8 appends; with no tail
		// pointer, only the first statement in sql is compiled.
		if (sqlite3_prepare_v2(_connection, toUtf8(sql), -1, out stmHandle, IntPtr.Zero) != SQLITE_OK)
		{
			throw new SqliteException(errmsg());
		}
		return stmHandle;
	}

	private object columnValue(IntPtr stmHandle, int i)
	{
		switch (sqlite3_column_type(stmHandle, i))
		{
		case SQLITE_INTEGER:
			return sqlite3_column_int64(stmHandle, i);
		case SQLITE_FLOAT:
			return sqlite3_column_double(stmHandle, i);
		case SQLITE_TEXT:
			// The byte count bounds the decode, so the text is read by its stored length.
			return Marshal.PtrToStringUTF8(sqlite3_column_text(stmHandle, i), sqlite3_column_bytes(stmHandle, i));
		case SQLITE_BLOB:
		{
			IntPtr blob = sqlite3_column_blob(stmHandle, i);
			byte[] bytes = new byte[sqlite3_column_bytes(stmHandle, i)];
			// An empty blob skips the copy and returns a zero-length array rather than null.
			if (bytes.Length > 0)
			{
				Marshal.Copy(blob, bytes, 0, bytes.Length);
			}
			return bytes;
		}
		default:
			return null;
		}
	}

	private string errmsg()
	{
		return Marshal.PtrToStringUTF8(sqlite3_errmsg(_connection));
	}

	/// <summary>
	/// NUL-terminated, as sqlite3_open and sqlite3_exec read up to the terminator.
	/// </summary>
	private static byte[] toUtf8(string s)
	{
		return Encoding.UTF8.GetBytes(s + "\0");
	}
}
