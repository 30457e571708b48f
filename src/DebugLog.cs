using UnityEngine;

/// <summary>
/// Passes messages to the engine's log only while enabled; off until enable(true).
/// </summary>
public static class DebugLog
{
	private static bool enabled = false;

	public static void enable(bool value)
	{
		enabled = value;
	}

	public static void log(string message)
	{
		if (enabled) {
			Debug.Log(message);
		}
	}

	public static void logError(string message)
	{
		if (enabled) {
			Debug.LogError(message);
		}
	}
}
