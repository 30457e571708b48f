/*
 * Builds each scene by hand out of empty GameObjects. Register maps scene names to builder
 * delegates. Each builder creates the named Text, Image and Button objects and the scene's main
 * script, which Build adds last on an object called Main. Buttons forward clicks by SendMessage
 * with a method name, and timed callbacks go through Host.Schedule. Press and PrintTexts look
 * objects up by name or type when they run, so they act on whatever scene exists then.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The scenes the scripts run in: each builder makes the objects and components that its scripts
/// look up, and schedules what the scene's animation events would send.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Game seconds before the Garden camera path ends and sends testFinish.
	/// </summary>
	public const float GardenSeconds = 10f;

	/// <summary>
	/// Game seconds before the Marooned intro ends and sends startOffsreenBenchmark.
	/// </summary>
	public const float MaroonedIntroSeconds = 3f;

	/// <summary>
	/// Keys are the names Program hands to Host.LoadScene, so a scene is reachable only by its
	/// exact key; the lambdas drop the component their builder returns.
	/// </summary>
	public static void Register()
	{
		Host.scenes["Start"] = BuildStart;
		Host.scenes["StartUWP"] = () => MainObject<OnLoadUWP>();
		// The two loading scenes differ only in their script and in the names of their two info
		// texts; both also get TextLoading and ImageLogo from Loading.
		Host.scenes["LoadingMarooned"] = () => Loading<LoadingScript>("TextInfo", "TextInfo2");
		Host.scenes["Marooned"] = BuildMarooned;
		Host.scenes["LoadingGarden"] = () => Loading<Loading1080Script>("TextName", "TextInfo");
		Host.scenes["Garden"] = BuildGarden;
		Host.scenes["PhysX"] = () => Build<OnLoadPhysX>(new string[] { "Text", "Text2" }, "ImageProgress");
		Host.scenes["LoadingBenchmark"] = () => Build<LoadingBenchmark>(new string[] { "TextLoading" });
		Host.scenes["Benchmark"] = BuildBenchmark;
		Host.scenes["Empty"] = () => MainObject<OnLoadEmpty>().gameObject.AddComponent<OnLoadScript>();
	}

	/// <summary>
	/// Clicks the named button, as a touch on it would, unless it is hidden or not interactable.
	/// </summary>
	public static void Press(string name)
	{
		// GameObject.Find sees only active objects and returns null otherwise, and an object
		// without a Button gives null too, so a missing or hidden name does nothing.
		GameObject go = GameObject.Find(name);
		Button button = go == null ? null : go.GetComponent<Button>();
		if (button != null && button.interactable)
		{
			button.onClick.Invoke();
		}
	}

	/// <summary>
	/// Lists every Text with a non-empty string, one per line, labelled with Host.scene; a text
	/// "A\nB" on TextInfo in Start prints "[Start] TextInfo: A | B".
	/// </summary>
	public static void PrintTexts()
	{
		foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
		{
			if (t.text.Length > 0)
			{
				Console.WriteLine("[" + Host.scene + "] " + t.name + ": " + t.text.Replace("\n", " | "));
			}
		}
	}

	static T Add<T>(string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	static T MainObject<T>() where T : Component
	{
		return Add<T>("Main");
	}

	/// <summary>
	/// Texts come first, then images, then the main script on Main; the params images may be empty,
	/// as for LoadingBenchmark.
	/// </summary>
	static T Build<T>(string[] texts, params string[] images) where T : Component
	{
		foreach (string name in texts)
		{
			Add<Text>(name);
		}
		foreach (string name in images)
		{
			Add<Image>(name);
		}
		return MainObject<T>();
	}

	static void Loading<T>(string title, string info) where T : Component
	{
		Build<T>(new string[] { title, info, "TextLoading" }, "ImageLogo");
	}

	/// <summary>
	/// The listener captures target and method and, at each click, calls SendMessage on the
	/// target's GameObject, reaching any component there with that method name.
	/// </summary>
	static void Button(string name, Component target, string method)
	{
		Add<Button>(name).onClick.AddListener(() => target.SendMessage(method));
	}

	static void BuildStart()
	{
		OnLoadStart start = Build<OnLoadStart>(new string[] { "Text", "TextTitle", "TextButton", "TextExit" });
		Add<RawImage>("QRCodeImg");
		Button("Button", start, "onClick");
		Button("ButtonExit", start, "onClickExit");
	}

	static void BuildBenchmark()
	{
		OnLoadUX ux = Build<OnLoadUX>(
			new string[] { "TextWait", "TextProgress", "TextProgress_1", "TextInfoRAM", "TextInfoCPU", "TextInfoUX", "TextStop" },
			"ImageRAM", "ImageCPU", "ImageUX", "ImageRAMOK", "ImageCPUOK", "ImageUXOK");
		Button("ButtonStop", ux, "onStopClick");
	}

	static void BuildGarden()
	{
		Add<Text>("TextInfo");
		Add<Text>("TextTitle");
		GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		cam.AddComponent<BloomOptimized>();
		cam.AddComponent<GlobalFog>();
		new GameObject("dog");
		new GameObject("women");
		OnLoadSceneScript main = MainObject<OnLoadSceneScript>();
		// OnStartScene2 goes out one game second in, and testFinish at GardenSeconds, 10.
		Host.Schedule(1f, () => main.SendMessage("OnStartScene2"));
		Host.Schedule(GardenSeconds, () => main.SendMessage("testFinish"));
	}

	/// <summary>
	/// Every camera is tagged MainCamera, so Camera.main is whichever of them is on.
	/// </summary>
	static Camera Cam(string name, bool enabled, Transform skyDome)
	{
		GameObject go = new GameObject(name) { tag = "MainCamera" };
		Camera cam = go.AddComponent<Camera>();
		// The listener follows the camera's enabled flag, so a disabled camera also starts silent.
		cam.enabled = enabled;
		go.AddComponent<AudioListener>().enabled = enabled;
		// CameraOffscreen and FlyingCam pass null and get no CenterSkydome.
		if (skyDome != null)
		{
			CenterSkydome centre = go.AddComponent<CenterSkydome>();
			centre.skyDome = skyDome;
			centre.enabled = enabled;
		}
		return cam;
	}

	static GameObject Child(string name, Transform parent, Vector3 position)
	{
		GameObject go = new GameObject(name);
		// Parent is set before position, and position is in world space, so the child lands at the
		// given point; a null parent leaves it at the root.
		go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	static void BuildMarooned()
	{
		Transform sky = new GameObject("SkyDome").transform;
		Camera path = Cam("_Camera_forPath", true, sky);
		path.renderingPath = RenderingPath.DeferredShading;
		// The walking Animation goes on this fpsWalker parent, not on the camera, while Lantern
		// below is anchored to the camera itself.
		path.transform.parent = new GameObject("fpsWalker").transform;
		path.gameObject.AddComponent<SSAOPro>().enabled = false;
		path.gameObject.AddComponent<Antialiasing>();
		path.gameObject.AddComponent<BloomOptimized>();
		path.gameObject.AddComponent<FlareLayer>();
		Animation walk = path.transform.parent.gameObject.AddComponent<Animation>();
		walk.AddClip(new AnimationClip { length = 60f }, "CameraPath");
		walk.Play();
		CameraSwitch cameraSwitch = Add<CameraSwitch>("CameraSwitch");
		cameraSwitch.pathCamera = path;
		cameraSwitch.otherCamera = Cam("CameraOther", false, sky);
		Cam("CameraOffscreen", true, null);
		Camera flying = Cam("FlyingCam", false, null);
		flying.gameObject.AddComponent<FlyingCam>();
		// Cam disabled this listener along with the camera; it is turned back on while the
		// FlyingCam camera stays off.
		flying.GetComponent<AudioListener>().enabled = true;

		MaroonedMain main = MainObject<MaroonedMain>();
		main.name = "MaroonedMain";
		Add<Text>("TextInfo");
		Add<Text>("TextFPS").gameObject.AddComponent<FPSScript>();
		Add<Image>("ImageLogo").gameObject.AddComponent<SetLogoPos>();
		Add<Image>("ImageLoading").gameObject.AddComponent<Rotating>();
		Add<Antenna>("Antenna").transform.position = new Vector3(2f, 3f, 12f);
		Add<LockInPlace>("Lantern").anchorPoint = path.transform;

		GameObject fire = Child("FireLight", null, new Vector3(0f, 1f, 6f));
		fire.AddComponent<Light>();
		fire.AddComponent<FireLightController>();
		GameObject particles = new GameObject("Particles");
		string[] names = { "Leafs1", "Leafs2", "Leafs3", "Leafs4", "FireMobile", "Smoke" };
		// x runs from -2 to 3 and z is 4 + i, so Leafs1 sits at (-2, 1, 4) and Smoke at (3, 1, 9);
		// Leafs4 is the exception at z -40.
		for (int i = 0; i < names.Length; i++)
		{
			// Leafs4 stands behind the camera, and the culled systems are not simulated.
			Child(names[i], particles.transform, new Vector3(i - 2f, 1f, i == 3 ? -40f : 4f + i)).AddComponent<ParticleSystem>();
		}
		particles.AddComponent<ParticleSystemManager>();

		GameObject sounds = new GameObject("HiddenSounds");
		for (int i = 0; i < 2; i++)
		{
			GameObject sound = Child("Sound" + i, sounds.transform, new Vector3(10f * i, 0f, 20f));
			sound.AddComponent<AudioSource>();
			sound.AddComponent<SoundEvent>();
		}
		HiddenSoundMgr hidden = sounds.AddComponent<HiddenSoundMgr>();
		hidden.randMin = 2f;
		hidden.randMax = 4f;
		Material glow = new Material();
		glow.SetColor("_EmissionColor", Color.black);
		GameObject wreck = Child("Wreck", null, new Vector3(0f, 0f, 30f));
		wreck.AddComponent<Renderer>().materials = new Material[] { glow };
		wreck.AddComponent<SoundResponse>();

		GameObject flare = new GameObject("Flare");
		flare.AddComponent<SpriteRenderer>().enabled = false;
		flare.AddComponent<ChangeAlpha>();
		GameObject welder = Child("Welder", null, new Vector3(-3f, 0f, 8f));
		welder.AddComponent<ParticleSystem>();
		welder.AddComponent<WeldEvent>();
		Child("weldLight", welder.transform, welder.transform.position).AddComponent<Light>().enabled = false;
		GameObject bot = Child("Bot", null, new Vector3(1f, 0f, 5f));
		bot.AddComponent<Animator>();
		bot.AddComponent<BotLook>();
		Animation idle = bot.AddComponent<Animation>();
		idle.cullingType = AnimationCullingType.BasedOnRenderers;
		idle.AddClip(new AnimationClip { length = 2f, localBounds = new Bounds(Vector3.zero, new Vector3(1f, 2f, 1f)) }, "Idle");
		idle.Play();
		Add<Animator>("Pilot").gameObject.AddComponent<PilotLook>();

		GameObject controller = new GameObject("GameController");
		controller.AddComponent<GameController>();
		Host.Schedule(0f, () => main.AudioControl(true));
		Host.Schedule(1f, () => {
			flare.SendMessage("OnChangeAlpha");
			welder.SendMessage("OnTriggerEnter");
			bot.SendMessage("TransitionToStartled");
			// Pilot is found by name when the callback runs, while the other three use objects
			// captured at build time.
			GameObject.Find("Pilot").SendMessage("TransitionToStartled");
		});
		// At MaroonedIntroSeconds, 3, the controller receives the message name exactly as spelled
		// here.
		Host.Schedule(MaroonedIntroSeconds, () => controller.SendMessage("startOffsreenBenchmark"));
	}
}
