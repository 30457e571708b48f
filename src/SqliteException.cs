/*
 * Exception carrying only a message, passed unchanged to Exception.
 */
using System;

public class SqliteException : Exception
{
	public SqliteException(string message)
		: base(message)
	{
	}
}
