/*
 * Runs each Player scene through the simulated Engine and Host and checks its UI text, screen
 * size, scene changes and the scores and data files it writes. Each test starts with
 * Engine.Fresh(), which returns the score file path, then sets platform, system info or
 * Engine.Setting values before loading a scene. Settings are cleared in finally blocks so later
 * tests start without them. Scores go through the shared bench, seeded with WriteScores and
 * checked against a scene's data file with AssertScore.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.galbevio.benchmark;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>
/// The scenes as the Player builds and runs them.
/// </summary>
public class SceneTests
{
	/// <summary>
	/// Every test reads and writes through this one Benchmark.Instance, so each check calls
	/// loadScore on the file before getScore.
	/// </summary>
	static Benchmark bench = Benchmark.Instance;

	/// <summary>
	/// Takes id and score pairs, so (24, 29877, 23, 45000) stores 29877 under id 24 and 45000 under
	/// id 23. It loads the file first to bind bench to the path, resets to drop what was loaded,
	/// and writes. It resets again so no seeded values stay in memory. An odd-length array throws
	/// IndexOutOfRangeException on its last id.
	/// </summary>
	static void WriteScores(string file, params int[] idsAndScores)
	{
		bench.loadScore(file);
		bench.resetScore();
		for (int i = 0; i < idsAndScores.Length; i += 2)
		{
			bench.saveScore(idsAndScores[i], idsAndScores[i + 1]);
		}
		bench.writeScore();
		bench.resetScore();
	}

	static string[] Data(string file)
	{
		return File.ReadAllLines(file);
	}

	/// <summary>
	/// The score of the data file's FPS after the penalties, within the rounding of the FPS text.
	/// </summary>
	static void AssertScore(int id, string dataFile, Func<int, int> penalties)
	{
		// Turns the FPS into thousandths, rounded to nearest: "29.877" gives 29877.5, which
		// truncates to 29877. The scene's penalties are then applied to that value.
		int expected = penalties((int)(double.Parse(Data(dataFile)[0]) * 1000 + 0.5));
		// The score file is the data file path with its last character dropped, so scores + "2"
		// maps back to scores.
		bench.loadScore(dataFile.Substring(0, dataFile.Length - 1));
		// Allows 0.1% plus 2 either way, so an expected 10000 passes from 9988 to 10012.
		Assert.InRange(bench.getScore(id), expected * 0.999 - 2, expected * 1.001 + 2);
	}

	[Theory]
	[InlineData(RuntimePlatform.LinuxPlayer)]
	[InlineData(RuntimePlatform.Android)]
	public void StartShowsThe3DScoresAndPressingStartLoadsMarooned(RuntimePlatform platform)
	{
		string scores = Engine.Fresh();
		Application.platform = platform;
		if (platform == RuntimePlatform.Android)
		{
			// On Android the Player takes its score file from ANDROID_SCORE_PATH, so the scores
			// are seeded in unity.data under that directory instead.
			string hostPath = Path.Combine(Application.persistentDataPath, "host");
			Directory.CreateDirectory(hostPath);
			Engine.Setting("ANDROID_SCORE_PATH", hostPath);
			scores = hostPath + "/unity.data";
		}
		try
		{
			WriteScores(scores, 24, 29877, 23, 45000);
			Host.LoadScene("Start");
			Engine.Frames(2);
			// Ids 24 and 23 are listed as Marooned and Garden, and 29877 shows as 29.88, so a
			// stored score is FPS times 1000 shown with two decimals.
			Assert.Equal("Marooned :\t29.88 FPS\nGarden :\t45.00 FPS", Engine.Find<Text>("Text").text);
			Assert.Equal("Start", Engine.Find<Text>("TextButton").text);
			Assert.Equal("Exit", Engine.Find<Text>("TextExit").text);
			Assert.Null(GameObject.Find("ButtonExit"));
			Assert.Null(GameObject.Find("QRCodeImg"));
			Button button = Engine.Find<Button>("Button");
			Scenes.Press("Button");
			// The button turns non-interactable as soon as it is pressed, before the loading scene
			// takes over.
			Assert.False(button.interactable);
			Engine.RunUntil("LoadingMarooned");
		}
		finally
		{
			// Cleared even when an assert fails, so no later test reads scores from the host
			// directory.
			Engine.Setting("ANDROID_SCORE_PATH", null);
		}
	}

	[Theory]
	[InlineData(SystemLanguage.ChineseSimplified, "开始测试")]
	[InlineData(SystemLanguage.ChineseTraditional, "開始測試")]
	[InlineData(SystemLanguage.Chinese, "开始测试")]
	[InlineData(SystemLanguage.French, "Start")]
	public void StartTakesTheLanguageFromTheSystem(SystemLanguage language, string start)
	{
		Engine.Fresh();
		Application.systemLanguage = language;
		Host.LoadScene("Start");
		Engine.Frames(1);
		// All three Chinese variants get a Chinese label, and French falls back to "Start".
		Assert.Equal(start, Engine.Find<Text>("TextButton").text);
		// Puts the language back to index 0 so later tests see the default strings.
		MultiLanguage.Language.setLang(0);
	}

	[Theory]
	[InlineData("0", "LoadingMarooned")]
	[InlineData("2", "LoadingGarden")]
	[InlineData("3", "PhysX")]
	[InlineData("4", "PhysX")]
	[InlineData("12", "LoadingGarden")]
	public void AndroidStartFollowsTheHostsLoadType(string loadType, string scene)
	{
		// Load types "0", "2" and "12" start at the loading scenes, while "3" and "4" go straight
		// to PhysX.
		string scores = Engine.Fresh();
		Application.platform = RuntimePlatform.Android;
		SystemInfo.graphicsDeviceVendor = "Qualcomm";
		SystemInfo.graphicsDeviceName = "Adreno (TM) 530";
		Engine.Setting("ANDROID_LOAD_TYPE", loadType);
		Engine.Setting("ABENCHMARK_LOWMEMORY", "1");
		try
		{
			WriteScores(scores, 24, 5000);
			Host.LoadScene("Start");
			Engine.RunUntil(scene);
			// With ABENCHMARK_LOWMEMORY at "1" on this device, Start switches the benchmark to low
			// shadows whatever the load type.
			Assert.True(bench.isLowShadow());
			bench.loadScore(scores);
			// Only load type "4" clears the seeded 5000 under id 24, and the other types keep it.
			Assert.Equal(loadType == "4" ? 0 : 5000, bench.getScore(24));
			// Only load type "12" enables DebugLog, so only then is the probe printed.
			Assert.Equal(loadType == "12", Engine.Printed(() => DebugLog.log("probe")).Contains("probe"));
		}
		finally
		{
			Engine.Setting("ANDROID_LOAD_TYPE", null);
			Engine.Setting("ABENCHMARK_LOWMEMORY", null);
			// Turns logging back off because load type "12" leaves it enabled.
			DebugLog.enable(false);
		}
	}

	[Theory]
	[InlineData("1", "LoadingMarooned")]
	[InlineData("2", "Empty")]
	[InlineData("0", "StartUWP")]
	public void UwpStartFollowsAutoRun(string autoRun, string scene)
	{
		Engine.Fresh();
		Screen.currentResolution = new Resolution { width = 2560, height = 1440 };
		Time.timeScale = 10f;
		Engine.Setting("ABENCHMARK_AUTORUN", autoRun);
		try
		{
			Host.LoadScene("StartUWP");
			Engine.Frames(1);
			// StartUWP sizes the screen to the full current resolution on its first frame.
			Assert.Equal(2560, Screen.width);
			Assert.Equal(1440, Screen.height);
			if (autoRun == "0")
			{
				// With autorun "0" the scene must still be StartUWP after 5 seconds, so no
				// automatic start happens.
				Engine.RunFor(5f);
			}
			Engine.RunUntil(scene);
		}
		finally
		{
			Engine.Setting("ABENCHMARK_AUTORUN", null);
		}
	}

	[Theory]
	[InlineData(1920, 1080, 1280, 720)]
	[InlineData(2560, 1440, 1280, 720)]
	[InlineData(1080, 2340, 720, 1560)]
	public void LoadingMaroonedRendersAtTwoThirdsAndLoadsMarooned(int w, int h, int w1, int h1)
	{
		Engine.Fresh();
		// Screen.width of 800 is the size before loading, which the scene must store in
		// "scree_width".
		Screen.currentResolution = new Resolution { width = w, height = h };
		Screen.width = 800;
		Host.LoadScene("LoadingMarooned");
		Engine.Frames(1);
		Assert.Equal(800, PlayerPrefs.GetInt("scree_width", 0));
		// 1920x1080 and 1080x2340 scale by two thirds to 1280x720 and 720x1560. 2560x1440 also
		// lands on 1280x720 rather than its two thirds of 1706x960.
		Assert.Equal(w1, Screen.width);
		Assert.Equal(h1, Screen.height);
		Assert.Equal("Garden", QualitySettings.names[QualitySettings.GetQualityLevel()]);
		Assert.Equal("Marooned", Engine.Find<Text>("TextInfo").text);
		Assert.Equal("OpenGL 4.5 (stand-in ren...", Engine.Find<Text>("TextInfo2").text);
		Vector2 logo = Engine.Find<Image>("ImageLogo").rectTransform.anchoredPosition;
		// The logo sits 60 pixels in from the bottom-right corner, measured from the centre:
		// 1280x720 gives (580, -300).
		Assert.Equal(new Vector2(w1 / 2 - 60, 60 - h1 / 2), logo);
		Text loading = Engine.Find<Text>("TextLoading");
		Engine.RunFor(0.3f);
		// After 0.3 s the loading text shows a whole percentage.
		Assert.Matches("^Loading [0-9]+%$", loading.text);
		Engine.RunUntil("Marooned");
	}

	[Theory]
	[InlineData("OpenGL ES 2.0 V@100", 50)]
	[InlineData("OpenGL ES 3.0", 25)]
	public void LoadingMaroonedSendsWeakGraphicsToGarden(string version, int shaderLevel)
	{
		Engine.Fresh();
		// ES 2.0 at shader level 50 and ES 3.0 at shader level 25 both skip Marooned and go to the
		// Garden loader.
		SystemInfo.graphicsDeviceVersion = version;
		SystemInfo.graphicsShaderLevel = shaderLevel;
		Host.LoadScene("LoadingMarooned");
		Engine.RunUntil("LoadingGarden");
	}

	[Fact]
	public void MaroonedScoresItsOffscreenRunWithThePenalties()
	{
		string scores = Engine.Fresh();
		Time.timeScale = 3f;
		Host.LoadScene("Marooned");
		GameObject cam = GameObject.Find("_Camera_forPath");
		// Switching these off must show up as bloom=False and antial=False in the data file.
		cam.GetComponent<BloomOptimized>().enabled = false;
		cam.GetComponent<Antialiasing>().enabled = false;
		Text info = Engine.Find<Text>("TextInfo");
		ParticleSystem near = Engine.Find<ParticleSystem>("Leafs1");
		ParticleSystem behind = Engine.Find<ParticleSystem>("Leafs4");
		Engine.RunFor(1f);
		// For the first second the info text is empty and the normal clock runs.
		Assert.Equal(string.Empty, info.text);
		Assert.False(NTime.isManualTick);
		Engine.RunUntil("LoadingGarden", 60f);
		Assert.Equal("Offscreen Rendering\n1920 x 1080", info.text);
		Assert.True(cam.GetComponent<SSAOPro>().enabled);
		// Leafs1 keeps simulating for more than 10 s of the run, while Leafs4 never advances its
		// time.
		Assert.True(near.time > 10f);
		Assert.Equal(0f, behind.time);
		string[] data = Data(scores + "2");
		Assert.Equal(new string[] { "render=2", "shadow=True", "ssao=True", "bloom=False", "antial=False" }, data.Skip(3).Take(5));
		// Applies nine tenths and then a half, with integer division after each multiply: 30.000
		// FPS gives 30000, then 27000, then 13500.
		AssertScore(24, scores + "2", s => s * 9 / 10 / 2);
	}

	[Fact]
	public void MaroonedScriptsRunOnTheirOwn()
	{
		Engine.Fresh();
		Host.LoadScene("Marooned");
		// A smaller randMax lets the hidden sounds start before the AudioSource check at 2.5 s.
		UnityEngine.Object.FindObjectsOfType<HiddenSoundMgr>()[0].randMax = 0.5f;
		MaroonedMain main = Engine.Find<MaroonedMain>("MaroonedMain");
		Transform cam = GameObject.Find("_Camera_forPath").transform;
		// The lantern and sky dome must follow the camera's height, which is why both are checked
		// at y = 2.
		cam.position = new Vector3(0f, 2f, 0f);
		Light fire = Engine.Find<Light>("FireLight");
		Material glow = Engine.Find<Renderer>("Wreck").materials[0];
		SpriteRenderer flare = Engine.Find<SpriteRenderer>("Flare");
		Animator pilot = Engine.Find<Animator>("Pilot");
		float glowMax = 0f;
		bool pilotStartled = false;
		// Looks between the frame's coroutines and its end, where the pilot's one-frame pulse shows.
		Action watch = null;
		watch = () => {
			glowMax = Math.Max(glowMax, glow.GetColor("_EmissionColor").r);
			pilotStartled |= pilot.GetBool("Startled");
			// Re-schedules itself with no delay, so it samples on every frame for the rest of the
			// test.
			Host.Schedule(0f, watch);
		};
		watch();
		Engine.RunFor(1.2f);
		// At 1.2 s the flare sprite is shown while the FlareLayer is off, and by 2.5 s the two are
		// swapped.
		Assert.True(flare.enabled);
		Assert.False(cam.GetComponent<FlareLayer>().enabled);
		Engine.RunFor(1.3f);
		Assert.Same(main, MaroonedMain.Instance);
		Assert.True(main.m_AudioOn);
		Assert.All(UnityEngine.Object.FindObjectsOfType<AudioSource>(), a => Assert.True(a.isPlaying));
		Assert.True(glowMax > 0f);
		Assert.InRange(fire.range, 2.5f, 15f);
		// The fire light's range must move away from 10 while staying within 2.5 to 15.
		Assert.NotEqual(10f, fire.range);
		Assert.True(Engine.Find<ParticleSystem>("Leafs1").enableEmission);
		Assert.False(Engine.Find<ParticleSystem>("Leafs4").enableEmission);
		Assert.NotEqual(0f, GameObject.Find("Antenna").transform.localEulerAngles.y);
		Assert.NotEqual(0f, GameObject.Find("ImageLoading").transform.localEulerAngles.z);
		Assert.Equal(2f, GameObject.Find("Lantern").transform.position.y);
		Assert.Equal(2f, GameObject.Find("SkyDome").transform.position.y);
		Assert.False(flare.enabled);
		Assert.True(cam.GetComponent<FlareLayer>().enabled);
		Assert.True(GameObject.Find("Welder").transform.Find("weldLight").GetComponent<Light>().enabled);
		Assert.True(Engine.Find<Animator>("Bot").GetBool("StartledBOT"));
		Assert.True(pilotStartled);
		// The pilot's Startled flag was seen at some frame but is cleared again by 2.5 s.
		Assert.False(pilot.GetBool("Startled"));
		Assert.StartsWith("FPS: ", Engine.Find<Text>("TextFPS").text);
		// The logo offset fits a 1920x1080 screen with the 60-pixel margin: 960 - 60 and 60 - 540.
		Assert.Equal(new Vector2(900, -480), Engine.Find<Image>("ImageLogo").rectTransform.anchoredPosition);
		main.RequestExit();
		// RequestExit only takes effect on the next frame.
		Assert.False(Host.quit);
		Engine.Frames(1);
		Assert.True(Host.quit);
		Host.LoadScene("LoadingGarden");
		Host.LoadScene("Marooned");
		// Reloading Marooned makes Instance point at the new scene's MaroonedMain.
		Assert.Same(Engine.Find<MaroonedMain>("MaroonedMain"), MaroonedMain.Instance);
	}

	[Fact]
	public void CamerasSwitchOnTouchAndFlyWithTheKeys()
	{
		Engine.Fresh();
		Host.LoadScene("Marooned");
		// A 1 s timeout makes the fallback back to the path camera come 1 to 1.5 s after the touch
		// is released.
		Engine.Find<CameraSwitch>("CameraSwitch").touchTimeout = 1f;
		Camera path = Engine.Find<Camera>("_Camera_forPath");
		Camera other = Engine.Find<Camera>("CameraOther");
		Camera flying = Engine.Find<Camera>("FlyingCam");
		Engine.Frames(1);
		Input.SetMouseButton(0, true);
		Engine.Frames(1);
		Assert.False(path.enabled);
		// The path camera's AudioListener goes off with it while CameraOther is active.
		Assert.False(path.GetComponent<AudioListener>().enabled);
		Assert.True(other.enabled);
		Assert.True(other.GetComponent<CenterSkydome>().enabled);
		Input.SetMouseButton(0, false);
		Engine.RunFor(0.5f);
		Assert.True(other.enabled);
		Engine.RunFor(1f);
		Assert.True(path.enabled);
		Assert.False(other.enabled);

		Input.SetKey(KeyCode.C, true);
		Engine.Frames(1);
		Assert.True(flying.enabled);
		Assert.Null(GameObject.Find("fpsWalker"));
		Vector3 start = flying.transform.position;
		Input.SetKey(KeyCode.W, true);
		Input.SetAxis("Mouse X", 1f);
		Engine.Frames(1);
		// One frame with W held moves 0.5 units, and Mouse X at 1 turns the camera 1.5 degrees.
		Assert.Equal(0.5f, (flying.transform.position - start).magnitude, 3);
		Assert.Equal(1.5f, flying.transform.localEulerAngles.y, 2);
		// Releasing and pressing C again gives a fresh key press, which toggles the flying camera
		// off and brings fpsWalker back.
		Input.SetKey(KeyCode.C, false);
		Input.SetKey(KeyCode.C, true);
		Engine.Frames(1);
		Assert.False(flying.enabled);
		Assert.NotNull(GameObject.Find("fpsWalker"));
	}

	[Theory]
	[InlineData(2400, 1080, 1920, 1080)]
	[InlineData(1280, 720, 1280, 720)]
	[InlineData(0, 0, 1920, 1200)]
	public void LoadingGardenSetsItsResolutionAndLoadsGarden(int savedWidth, int savedHeight, int width, int height)
	{
		Engine.Fresh();
		Screen.SetResolution(2560, 1600, true);
		PlayerPrefs.SetInt("scree_width", savedWidth);
		PlayerPrefs.SetInt("scree_height", savedHeight);
		NTime.isManualTick = true;
		Host.LoadScene("LoadingGarden");
		Engine.Frames(1);
		// The saved 2400x1080 becomes 1920x1080 and 1280x720 is kept. With nothing saved, the
		// 2560x1600 screen becomes 1920x1200.
		Assert.Equal(width, Screen.width);
		Assert.Equal(height, Screen.height);
		Assert.Equal(width + " x " + height, Engine.Find<Text>("TextInfo").text);
		Assert.Equal("Garden", Engine.Find<Text>("TextName").text);
		Assert.Equal(new Vector2(width / 2 - 60, 60 - height / 2), Engine.Find<Image>("ImageLogo").rectTransform.anchoredPosition);
		Assert.Equal(6, QualitySettings.GetQualityLevel());
		Assert.Equal(0.06f, Time.fixedDeltaTime);
		Assert.Equal(0, PlayerPrefs.GetInt("RenderType", -1));
		// LoadingGarden turns off the manual tick that was set before the load.
		Assert.False(NTime.isManualTick);
		Engine.RunUntil("Garden");
	}

	[Theory]
	[InlineData("1", "PhysX")]
	[InlineData("15", "Start")]
	public void GardenScoresWithItsRulesRestoresTheScreenAndLoadsTheNextScene(string loadType, string next)
	{
		string scores = Engine.Fresh();
		Application.platform = RuntimePlatform.Android;
		SystemInfo.supportsShadows = false;
		Time.timeScale = 5f;
		PlayerPrefs.SetInt("scree_width", 2400);
		PlayerPrefs.SetInt("scree_height", 1080);
		Engine.Setting("ANDROID_RENDER_TYPE", "1625");
		Engine.Setting("ANDROID_LOAD_TYPE", loadType);
		try
		{
			Host.LoadScene("LoadingGarden");
			Engine.RunUntil("Garden");
			// ANDROID_RENDER_TYPE is copied into the RenderType preference by the time Garden
			// runs.
			Assert.Equal(1625, PlayerPrefs.GetInt("RenderType", 0));
			// Changing the resolution mid-run is what the info text and the resolution penalty
			// must reflect.
			Screen.SetResolution(1280, 720, true);
			Camera cam = Camera.main;
			cam.GetComponent<BloomOptimized>().enabled = false;
			Text info = Engine.Find<Text>("TextInfo");
			GameObject dog = GameObject.Find("dog");
			GameObject women = GameObject.Find("women");
			Engine.RunUntil(next, 60f);
			Assert.Equal(RenderingPath.DeferredShading, cam.actualRenderingPath);
			Assert.False(dog.activeSelf);
			Assert.False(women.activeSelf);
			// The second line reads "No" in red, with shadows unsupported on this device.
			Assert.Equal("1280 x 720\nNo", info.text);
			Assert.Equal(Color.red, info.color);
			// When Garden finishes it restores the width saved in "scree_width".
			Assert.Equal(2400, Screen.width);
			Assert.Equal(new string[] { "render=2", "shadow=False", "bloom=False", "fog=True", "resolution=1280x720" }, Data(scores + "1").Skip(3).Take(5));
			// Worked through for 45.000 FPS: 45000 goes to 40500, then 121500, 60750 and 20250. It
			// is then scaled by the pixel ratio 921600 / 2073600, giving 9000.
			AssertScore(23, scores + "1", s => (int)(s * 9 / 10 * 3 / 2 / 3 * (1280.0 * 720.0) / (1920.0 * 1080.0)));
		}
		finally
		{
			Engine.Setting("ANDROID_RENDER_TYPE", null);
			Engine.Setting("ANDROID_LOAD_TYPE", null);
		}
	}

	[Theory]
	[InlineData(RuntimePlatform.LinuxPlayer)]
	[InlineData(RuntimePlatform.Android)]
	public void PhysXRunsTheTestFinishesTheScoresAndQuits(RuntimePlatform platform)
	{
		string scores = Engine.Fresh();
		Application.platform = platform;
		Time.timeScale = 5f;
		Host.LoadScene("PhysX");
		Image progress = Engine.Find<Image>("ImageProgress");
		Text name = Engine.Find<Text>("Text");
		// Host.Run drives frames until the Player quits, and everything printed meanwhile is
		// captured.
		string printed = Engine.Printed(Host.Run);
		Assert.True(Host.quit);
		Assert.Equal(1f, progress.fillAmount);
		Assert.Equal(BenchmarkID.getTestNameById(9), name.text);
		bench.loadScore(scores);
		Assert.True(bench.getScore(9) > 0);
		bool android = platform == RuntimePlatform.Android;
		// Only Android prints the image processing calls and the message to the host with the
		// score path and 0.
		Assert.Equal(android, printed.Contains("ImageProcessing1()") && printed.Contains("ImageProcessing2()"));
		Assert.Equal(android, printed.Contains("SendUnityMessage(" + scores + ", 0)") && printed.Contains("FinishUnity()"));
	}

	[Fact]
	public void UxRunSavesEveryScoreAndReturnsToStart()
	{
		string scores = Engine.Fresh();
		Time.timeScale = 100f;
		Host.LoadScene("LoadingBenchmark");
		Text loading = Engine.Find<Text>("TextLoading");
		Engine.RunUntil("Benchmark");
		Assert.Matches("^Loading [0-9]+%$", loading.text);
		Text progress = Engine.Find<Text>("TextProgress");
		Text wait = Engine.Find<Text>("TextWait");
		GameObject ramDone = GameObject.Find("ImageRAMOK");
		Text cpu = Engine.Find<Text>("TextInfoCPU");
		List<string> cpuTests = new List<string>();
		// Caps the loop at 100000 s of game time in case the scene never leaves Benchmark.
		float end = Time.time + 100000f;
		while (Host.scene == "Benchmark" && Time.time < end)
		{
			Host.Frame();
			// Records each distinct CPU test name in the order it first appears.
			if (cpu.text.Length > 0 && !cpuTests.Contains(cpu.text))
			{
				cpuTests.Add(cpu.text);
			}
		}
		Assert.Equal("Start", Host.scene);
		Assert.Equal("Testing, please wait...", wait.text);
		Assert.Equal("100", progress.text);
		Assert.True(ramDone.activeSelf);
		// The CPU tests must run as ids 3, 4, 5 and 7 to 11, in that order.
		Assert.Equal(new int[] { 3, 4, 5, 7, 8, 9, 10, 11 }.Select(BenchmarkID.getTestNameById), cpuTests);
		bench.loadScore(scores);
		int[] ids = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 25, 30, 31, 32, 33, 34, 35, 36, 37, 38 };
		Assert.All(ids, id => Assert.True(bench.getScore(id) > 0, "score " + id));
	}

	[Fact]
	public void EmptyIdlesAndLoadsStartOnResume()
	{
		Engine.Fresh();
		Host.LoadScene("Empty");
		// Empty sets 2 at load and 3 after its first frame.
		Assert.Equal(2, Application.targetFrameRate);
		Engine.Frames(1);
		Assert.Equal(3, Application.targetFrameRate);
		Host.Pause(true);
		Engine.Frames(1);
		// While paused the scene stays on Empty, and resuming loads Start.
		Assert.Equal("Empty", Host.scene);
		Host.Pause(false);
		Engine.RunUntil("Start");
	}

	[Theory]
	[InlineData("LoadingMarooned", 1920)]
	[InlineData("Marooned", 1600)]
	[InlineData("LoadingGarden", 640)]
	[InlineData("Garden", 640)]
	[InlineData("PhysX", 640)]
	[InlineData("Benchmark", 640)]
	public void PauseQuitsAndRestoresTheDevice(string scene, int width)
	{
		Engine.Fresh();
		PlayerPrefs.SetInt("scree_width", 1600);
		PlayerPrefs.SetInt("scree_height", 900);
		Host.LoadScene(scene);
		Engine.Frames(1);
		Screen.SetResolution(640, 480, true);
		Host.Pause(true);
		Assert.True(Host.quit);
		Assert.Equal(0, Application.targetFrameRate);
		Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
		// After the pause LoadingMarooned restores 1920, Marooned the saved 1600, and the other
		// scenes keep the 640 set here.
		Assert.Equal(width, Screen.width);
	}
}
