/*
 * Wraps a prepared SQLite statement whose handle is assigned from outside, binding parameters and
 * running it once per execute call.
 */
using System;
using System.Runtime.InteropServices;

public class SQLiteStatement
{
	public IntPtr stmHandle;

	[DllImport("sqlite3", EntryPoint = "sqlite3_bind_int64")]
	private static extern int sqlite3_bind_int64(IntPtr stmHandle, int index, long val);

	[DllImport("sqlite3")]
	private static extern int sqlite3_bind_text(IntPtr stmHandle, int index, IntPtr val, int len, IntPtr val2);

	[DllImport("sqlite3")]
	private static extern int sqlite3_step(IntPtr stmHandle);

	[DllImport("sqlite3")]
	private static extern int sqlite3_reset(IntPtr stmHandle);

	[DllImport("sqlite3")]
	private static extern int sqlite3_finalize(IntPtr stmHandle);

	/// <summary>
	/// SQLite parameter indices start at 1.
	/// </summary>
	public int bindLong(int index, long key)
	{
		return sqlite3_bind_int64(stmHandle, index, key);
	}

	/// <summary>
	/// Binds a NUL-terminated UTF-8 copy (length -1). The destructor -1 (SQLITE_TRANSIENT) makes
	/// SQLite take its own copy, so ours is freed right away.
	/// </summary>
	public int bindString(int index, string key)
	{
		IntPtr text = Marshal.StringToCoTaskMemUTF8(key);
		int result = sqlite3_bind_text(stmHandle, index, text, -1, new IntPtr(-1));
		Marshal.FreeCoTaskMem(text);
		return result;
	}

	/// <summary>
	/// Steps once and then resets so the statement can run again; bindings survive the reset, and
	/// only the step's result code is returned.
	/// </summary>
	public int execute()
	{
		int result = sqlite3_step(stmHandle);
		sqlite3_reset(stmHandle);
		return result;
	}

	/// <summary>
	/// Finalizes the statement, after which stmHandle must not be used.
	/// </summary>
	public int close()
	{
		return sqlite3_finalize(stmHandle);
	}
}
