using System;
using UnityEngine;

/// <summary>
/// The host's part: registers the scenes, loads the one named on the command line (Start by
/// default), presses the button named after --press a second in, pauses the app a second in and
/// resumes it a second later with --pause, and runs frames until the program quits or has nothing
/// left to wait for. Each scene's texts are printed as it ends.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		Host.beforeSceneChange = Scenes.PrintTexts;
		Host.LoadScene(args.Length > 0 && !args[0].StartsWith("--") ? args[0] : "Start");
		int press = Array.IndexOf(args, "--press");
		if (press >= 0 && press + 1 < args.Length)
		{
			string button = args[press + 1];
			Host.Schedule(1f, () => Scenes.Press(button));
		}
		if (Array.IndexOf(args, "--pause") >= 0)
		{
			Host.Schedule(1f, () => Host.Pause(true));
			Host.Schedule(2f, () => Host.Pause(false));
		}
		Host.Run();
		Scenes.PrintTexts();
	}
}
