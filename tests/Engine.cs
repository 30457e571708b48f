using System;
using System.IO;
using System.Runtime.InteropServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Test helpers: a fresh engine with the Player's scenes and a data folder of its own, settings
/// that both the managed and the native side read, and frames run until a scene loads.
/// </summary>
static class Engine
{
	[DllImport("libc")]
	static extern int setenv(string name, string value, int overwrite);

	public static string Fresh()
	{
		Host.Reset();
		Scenes.Register();
		MultiLanguage.Language.setLang(0);
		// Without the low-memory setting this clears the low-shadow flag of an earlier test.
		com.galbevio.benchmark.Benchmark.Instance.checkShadow();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "bench-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Application.persistentDataPath);
		return Application.persistentDataPath + "/unity.data";
	}

	public static void Setting(string name, string value)
	{
		Environment.SetEnvironmentVariable(name, value);
		setenv(name, value ?? string.Empty, 1);
	}

	/// <summary>
	/// Frames until the named scene has loaded, at most the given game seconds.
	/// </summary>
	public static void RunUntil(string scene, float seconds = 30f)
	{
		float end = Time.time + seconds;
		while (Host.scene != scene && !Host.quit && Time.time < end)
		{
			Host.Frame();
		}
		Assert.Equal(scene, Host.scene);
	}

	public static void RunFor(float seconds)
	{
		float end = Time.time + seconds;
		while (Time.time < end)
		{
			Host.Frame();
		}
	}

	public static T Find<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>
	/// Runs the action and gives what it printed.
	/// </summary>
	public static string Printed(Action action)
	{
		TextWriter old = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(old);
		}
		return output.ToString();
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Host.Frame();
		}
	}
}
