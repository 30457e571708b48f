using UnityEngine;

/// <summary>
/// The scenes' clock: the engine's Time.time, or, while isManualTick is set, a time that moves only
/// by ManualTick, so an offscreen run can drive particles and animations on its own clock.
/// </summary>
public static class NTime
{
	private static bool manual = false;
	private static float manualTime = 0f;

	public static bool isManualTick
	{
		get { return manual; }
		set
		{
			// The manual clock carries on from the engine's time.
			if (value && !manual) {
				manualTime = Time.time;
			}
			manual = value;
		}
	}

	public static float time
	{
		get { return manual ? manualTime : Time.time; }
	}

	public static void ManualTick(float seconds)
	{
		manualTime += seconds;
	}
}
