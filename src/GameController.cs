/*
 * Runs a timed offscreen rendering benchmark. In offscreen mode the main camera draws into a
 * 1920x1080 render texture, and a coroutine drives the scene by hand: it calls script update
 * methods through cached reflection, samples animations, simulates particles culled against the
 * camera frustum, and advances NTime by the measured wall-clock time. The testingStep field
 * carries the shared state. startOffsreenBenchmark acts only in OnScreen, setBenchmarkType moves
 * to Offscreen, Update moves to OffscreenTesting and starts the loop, and the loop sets Tested
 * after ten seconds. The frame rate then becomes a score, cut for disabled effects and some
 * rendering paths, which is saved through Benchmark with an info file before the next scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Reflection;
using com.galbevio.benchmark;

public class GameController : MonoBehaviour
{
	/// <summary>
	/// Starts as false, so Start sets up on-screen mode; offscreen mode then comes through
	/// startOffsreenBenchmark.
	/// </summary>
	private static bool isOffScreen = false;

	//record frames count, not time but frames
	private const int RECORD_FRAMES = 2;
	private const int NORMAL_FRAMERATE = 60;
	/// <summary>
	/// Includes non-public instance methods, so Unity message methods declared private are found as
	/// well.
	/// </summary>
	private const BindingFlags BINDING_FLAGS = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

	/// <summary>
	/// The main camera draws into this texture while offscreen. Start creates it at owidth x
	/// oheight with a 24-bit depth buffer.
	/// </summary>
	RenderTexture targetRT;
	TimeProfiler tp = new TimeProfiler ();
	TestingStepEnum testingStep;

	Camera myCamera;
	/// <summary>
	/// Recomputed at the top of each loop iteration, before animations and particles are culled
	/// against it. It is null until the loop starts.
	/// </summary>
	Plane[] mainCameraPlanes;
	/// <summary>
	/// A null value marks an agent whose path could not be computed, and doNavMeshMove skips it
	/// from then on.
	/// </summary>
	Dictionary<NavMeshAgent, NavData> dictNav = new Dictionary<NavMeshAgent, NavData> ();
	/// <summary>
	/// Reflection cache from script type to method name to MethodInfo. A null entry records that
	/// the type lacks the method, so it is not looked up again.
	/// </summary>
	Dictionary<Type, Dictionary<string, MethodInfo>> dictTypeMethod = new Dictionary<Type, Dictionary<string, MethodInfo>> ();

	float benchmarkFps = 0;

	MonoBehaviour[] allScripts;
	Animation[] animations;
	int frameCount = 0;
	/// <summary>
	/// Rendering path code: 1 deferred lighting, 2 deferred shading, 3 forward, 4 vertex lit, 0
	/// anything else. It drives score scaling and goes into the info file.
	/// </summary>
	int render;
	int owidth;
	int oheight;
	string offscreenStr = "Offscreen Rendering";
	ParticleSystem[] allParticles;

	/// <summary>
	/// Half-sizes of the culling boxes, keyed by particle system GameObject name. Other systems get
	/// defaultExtent, a tiny box that counts as visible only when its centre is at or near the
	/// frustum.
	/// </summary>
	Dictionary<string, Vector3> particleExtents = new Dictionary<string, Vector3> () {
		{ "Leafs1", new Vector3 (1.912192f, 1.912192f, 1.912192f) },
		{ "Leafs2", new Vector3 (1.912192f, 1.912192f, 1.912192f) },
		{ "Leafs3", new Vector3 (3f, 3f, 3f) },
		{ "Leafs4", new Vector3 (2f, 2f, 2f) },
		{ "FireMobile", new Vector3 (0.15f, 0.15f, 0.15f) }
	};
	Vector3 defaultExtent = new Vector3 (0.01f, 0.01f, 0.01f);

	void Awake ()
	{
		Application.targetFrameRate = NORMAL_FRAMERATE;
	}

	// Use this for initialization
	void Start ()
	{
		// The offscreen size is fixed at 1920x1080 whatever the screen size. It sizes targetRT and
		// is reported on screen and in the info file.
		frameCount = 0;
		owidth = 1920;
		oheight = 1080;
		//get the main camera's context
		myCamera = Camera.main;
		//store rendering path type
		RenderingPath mrp = myCamera.actualRenderingPath;
		if (mrp == RenderingPath.DeferredLighting) {
			render = 1;
		} else if (mrp == RenderingPath.DeferredShading) {
			render = 2;
		} else if (mrp == RenderingPath.Forward) {
			render = 3;
		} else if (mrp == RenderingPath.VertexLit) {
			render = 4;
		} else {
			render = 0;
		}

		targetRT = new RenderTexture (owidth, oheight, 24);
		testingStep = TestingStepEnum.OnScreen;

		// FindObjectsOfTypeAll also returns inactive objects, so scripts activated later are
		// covered; doMethods filters out inactive ones each frame.
		allScripts = Resources.FindObjectsOfTypeAll<MonoBehaviour> ();
		foreach (MonoBehaviour mb in allScripts) {
			Type t = mb.GetType ();
			// Scripts of the same type share one cache entry.
			if (dictTypeMethod.ContainsKey (t)) {
				continue;
			}
			Dictionary<string, MethodInfo> dictMethod = new Dictionary<string, MethodInfo> ();
			dictMethod.Add ("FixedUpdate", t.GetMethod ("FixedUpdate", BINDING_FLAGS));
			dictMethod.Add ("Update", t.GetMethod ("Update", BINDING_FLAGS));
			dictMethod.Add ("LateUpdate", t.GetMethod ("LateUpdate", BINDING_FLAGS));
			dictTypeMethod.Add (t, dictMethod);
		
		}
		// Unlike allScripts, particles and animations are taken only from objects active at Start.
		allParticles = FindObjectsOfType<ParticleSystem> ();
		animations = FindObjectsOfType<Animation> ();

		// If the localisation lookup throws, the English default label stays.
		try {
			offscreenStr = MultiLanguage.Language.getString ("offscreen_rendering");
		} catch {
		}
		setBenchmarkType (isOffScreen);
	}
    
	// Update is called once per frame
	void Update ()
	{
		// Update only advances the state machine. Offscreen switches to OffscreenTesting before
		// starting the loop, so Update starts the loop once.
		if (testingStep == TestingStepEnum.Tested) {
			return;
		}

		if (testingStep == TestingStepEnum.Finished) {
			if (Input.GetKey (KeyCode.Escape)) {
				quitApp ();
			}
			return;
		}

		if (testingStep == TestingStepEnum.OffscreenTesting) {
			return;
		}

		if (testingStep == TestingStepEnum.Offscreen) {
			testingStep = TestingStepEnum.OffscreenTesting;
			StartCoroutine (doOffscreenUpdate ());
		}
		return;
	}

	/// <summary>
	/// Started after the score is saved. It loads the LoadingGarden scene asynchronously.
	/// </summary>
	IEnumerator loadNext ()
	{
		// wait until execute init from current thread
		yield return new WaitForSeconds (1f); 
		AsyncOperation async = Application.LoadLevelAsync ("LoadingGarden");
		yield return async;
	}

	enum ScriptTimeEnum
	{
		FixedUpdate,
		Update,
		LateUpdate,
		Animation,
		Particle,
		NavMeshMove,
		COUNT
	}

	enum RenderTimeEnum
	{
		PreCull,
		PreRender,
		Render,
		PostRender,
		RenderImage,
		COUNT
	}

	/// <summary>
	/// Each iteration builds one frame by hand in this order: culling planes, then FixedUpdate and
	/// Update, then animation and particles, then LateUpdate, then the camera's callbacks around an
	/// explicit Render. Animation and particles run at most once per 0.033 s of NTime. Afterwards
	/// NTime advances by the iteration's measured cost.
	/// </summary>
	IEnumerator doOffscreenUpdate ()
	{
		// The loop begins only after the current frame has finished rendering.
		yield return new WaitForEndOfFrame ();
		tp.Start ();
		frameCount = 0;
		float timeLast30Fps = 0f;
		double lastTime = 0, totalTime = 0, lastUpdate = 0;
		// reset restarts begin, so getElapsed measures from this point.
		tp.reset ();
		// Iterations do not yield every time, so several simulated frames can run within one real
		// frame. The run ends once more than 10000 ms of wall-clock time has passed.
		while (testingStep == TestingStepEnum.OffscreenTesting) {
			mainCameraPlanes = GeometryUtility.CalculateFrustumPlanes (myCamera);
			tp.resetStep ();

			doMethods (allScripts, "FixedUpdate");
			doMethods (allScripts, "Update");

			//fps lower than 30 will cause unstablity
			if (NTime.time - timeLast30Fps > 0.033f) {
				doAnimation ();
				doParticles (allParticles);
				timeLast30Fps = NTime.time;
			}

			doMethods (allScripts, "LateUpdate");

			// Camera scripts are re-read every iteration so effects toggled at runtime are
			// included. Their method names are added to the cache the first time doMethods sees
			// them.
			MonoBehaviour[] cameraScripts = myCamera.GetComponentsInChildren<MonoBehaviour> ();
			doMethods (cameraScripts, "OnPreCull");
                
			doMethods (cameraScripts, "OnPreRender");
                
			// The camera is disabled with targetRT as its target (see setBenchmarkType), so it
			// draws only through this explicit call.
			myCamera.Render ();
			doMethods (cameraScripts, "OnPostRender");

			// toMS divides ticks by 10000, so totalTime is milliseconds since tp.reset and
			// deltaTime is this iteration's cost.
			totalTime = TimeProfiler.toMS (tp.getElapsed ());
			double deltaTime = totalTime - lastTime;
			lastTime = totalTime;

			// Passes the iteration's duration in seconds to NTime; for example, 20 ms becomes
			// 0.02. The animation and particle steps read the result through NTime.time.
			NTime.ManualTick ((float)deltaTime / 1000f);
			frameCount++;
			// Draws the render texture into a 96x54 rectangle that spans the left screen edge.
			Graphics.DrawTexture (new Rect (-48f, 65f, 96f, 54f), targetRT);

			//every 17 milliseconds we call wait for end of frame
			if (lastUpdate > 17 || lastUpdate == 0) {
				// lastUpdate counts milliseconds since the last yield, and 0 on the first pass
				// forces a yield. Example: with 5 ms iterations the totals run 5, 10, 15, 20, and
				// the check after 20 > 17 yields, so the loop yields every fourth pass.
				lastUpdate = 0;
				yield return new WaitForEndOfFrame ();
			}
			lastUpdate += deltaTime;
			// totalTime is in milliseconds, so this ends the run after 10 s.
			if (totalTime > 10000f) {
				testingStep = TestingStepEnum.Tested;
			}
		}

		//return it's original status
		myCamera.targetTexture = null;
		myCamera.enabled = false;
		Application.targetFrameRate = NORMAL_FRAMERATE;

		// Average frame rate over the run. Example: 600 frames in 10000 ms gives 60 FPS and a base
		// score of 60000.
		double FPS = frameCount * 1000 / totalTime;
		double dtime = totalTime / 1000;
		DebugLog.log (frameCount + " , " + dtime.ToString ("F") + " , " + FPS.ToString ("F") + " FPS");

		int scorei = (int)(FPS * 1000 + 0.5);

		bool supportedSSAO = true;
		bool supportedAntialiasing = true;
		bool supportedBloom = true;
		bool realtimeShadows = SystemInfo.supportsShadows; 

		// A flag keeps its true default if the lookup throws before that flag is assigned, for
		// example when the camera object is missing.
		try {
			var ssao = GameObject.Find ("_Camera_forPath").GetComponent<SSAOPro> ();
			var anti = GameObject.Find ("_Camera_forPath").GetComponent<UnityStandardAssets.ImageEffects.Antialiasing> ();
			var bloom = GameObject.Find ("_Camera_forPath").GetComponent<UnityStandardAssets.ImageEffects.BloomOptimized> ();
			supportedSSAO = ssao.isActiveAndEnabled;
			supportedBloom = bloom.isActiveAndEnabled;
			supportedAntialiasing = anti.isActiveAndEnabled;
		} catch {
		}

		// Cuts apply one after another in integer arithmetic. Example: 60000 without bloom becomes
		// 54000, and without SSAO as well it becomes 37800.
		if (!supportedBloom) {
			scorei = scorei * 9 / 10;
		}
		if (!supportedSSAO) {
			scorei = scorei * 7 / 10;
		}
		if (!supportedAntialiasing) {
			scorei /= 2;
		}
		// Forward rendering keeps two thirds and deferred paths (1, 2) keep the full score. Vertex
		// lit and other paths (4, 0) keep one third.
		if (render == 3) {
			scorei = scorei * 2 / 3;
		} else if (render < 1 || render > 2) {
			scorei /= 3;
		}
		if (!realtimeShadows) {
			scorei /= 3;
		}

		//adjust score
		Benchmark bench = Benchmark.Instance;
		// When Benchmark reports low shadows, a further 6% is cut.
		if (bench.isLowShadow ()) {
			scorei = scorei * 94 / 100; 
		}


		string scorefile = Application.persistentDataPath + "/unity.data";
		string new_path = string.Empty;
		// On Android the host activity can supply another directory through getScorePath. Any
		// failure keeps the persistent data path.
		if (Application.platform == RuntimePlatform.Android) {
			try {
				AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
				new_path = jo.Call<string> ("getScorePath");
			} catch {
			}
		}

		// A returned path of five characters or fewer is ignored, and the default directory stays.
		if (new_path.Length > 5) {
			scorefile = new_path + "/unity.data";
		}

		bench.loadScore (scorefile);
		bench.resetScore ();
		bench.saveScore (BenchmarkID.Marooned_3D, scorei);
		bench.writeScore ();
		yield return new WaitForEndOfFrame ();
		// rTime is the run length in milliseconds, truncated. The info text holds FPS, frame count
		// and time on their own lines, then key=value lines, and is saved next to the score file
		// with "2" appended to its name.
		int rTime = (int)(dtime * 1000);
		string info = FPS.ToString ("F") + "\n";
		info += frameCount.ToString () + "\n";
		info += rTime.ToString () + "\n";
		info += "render=" + render.ToString () + "\n";
		info += "shadow=" + realtimeShadows.ToString () + "\n";
		info += "ssao=" + supportedSSAO.ToString () + "\n";
		info += "bloom=" + supportedBloom.ToString () + "\n";
		info += "antial=" + supportedAntialiasing.ToString () + "\n";
		info += "resolution=" + owidth.ToString () + "x" + oheight.ToString () + "\n";
		info += "gshaderlevel=" + SystemInfo.graphicsShaderLevel.ToString () + "\n";
		info += "gmem=" + SystemInfo.graphicsMemorySize + "\n";
		info += "gvendor=" + SystemInfo.graphicsDeviceVendor + "\n";
		info += "gname=" + SystemInfo.graphicsDeviceName + "\n";
		info += "gversion=" + SystemInfo.graphicsDeviceVersion;
		string datafile = scorefile + "2";
		bench.saveData (datafile, info);
		DebugLog.log ("score : " + scorei);
		DebugLog.log (info);

		// Passes the score file path to the Android activity. Any failure is ignored, and the next
		// scene loads either way.
		if (Application.platform == RuntimePlatform.Android) {
			try {
				AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
				jo.Call<int> ("SendUnityMessage", scorefile, 2);
			} catch {
			}
		}
		StartCoroutine (loadNext ());
		yield return null;
	}

	/// <summary>
	/// Any pause quits the app, so a run interrupted by backgrounding is never resumed.
	/// </summary>
	void OnApplicationPause (bool pauseStatus)
	{
		if (pauseStatus) {
			quitApp ();
		}
	}

	/// <summary>
	/// Needs a CameraOffscreen object in the scene, and also _Camera_forPath in offscreen mode;
	/// GetComponent on a missing one throws. Offscreen mode switches NTime to manual ticking,
	/// disables the main camera and points it at targetRT, and on-screen mode reverses these.
	/// </summary>
	void setBenchmarkType (bool offscreen)
	{
		Camera c = GameObject.Find ("CameraOffscreen").GetComponent<Camera> ();
		if (offscreen) {
			EnableSSAO ();
			c.enabled = true;

			NTime.isManualTick = true;
			myCamera.enabled = false;
			myCamera.targetTexture = targetRT;
			testingStep = TestingStepEnum.Offscreen;
		} else {
			c.enabled = false;

			NTime.isManualTick = false;
			myCamera.enabled = true;
			myCamera.targetTexture = null;
			Application.targetFrameRate = NORMAL_FRAMERATE;
			testingStep = TestingStepEnum.OnScreen;

		}
	}

	enum TestingStepEnum
	{
		OnScreen,
		Offscreen,
		OffscreenTesting,
		Tested,
		Finished
	}

	/// <summary>
	/// Switching at the end of the frame lets the label set by startOffsreenBenchmark be drawn
	/// first.
	/// </summary>
	IEnumerator doOffscreenBenchmark ()
	{
		yield return new WaitForEndOfFrame ();
		setBenchmarkType (true);
	}

	void EnableSSAO ()
	{
		var ssao = GameObject.Find ("_Camera_forPath").GetComponent<SSAOPro> ();
		ssao.enabled = true;
	}

	/// <summary>
	/// Acts only in OnScreen. It shows the offscreen label with the fixed resolution, then switches
	/// mode at the end of the frame.
	/// </summary>
	void startOffsreenBenchmark ()
	{
		if (testingStep != TestingStepEnum.OnScreen) {
			return;
		}
		GameObject textobj = GameObject.Find ("TextInfo");
		textobj.GetComponent<Text> ().text = offscreenStr + "\n" + owidth.ToString () + " x " + oheight.ToString ();
		StartCoroutine (doOffscreenBenchmark ());
	}

	/// <summary>
	/// The locals hide the 1920x1080 fields, so the resolution saved under scree_width and
	/// scree_height is restored; if none was saved, both are 0.
	/// </summary>
	void quitApp ()
	{
		Application.targetFrameRate = 0;
		// Undoes the NeverSleep set while loading.
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		int owidth = PlayerPrefs.GetInt ("scree_width", 0);
		int oheight = PlayerPrefs.GetInt ("scree_height", 0);
		Screen.SetResolution (owidth, oheight, true);
		Application.Quit ();
	}

	/// <summary>
	/// Invokes the named method by reflection on each active, enabled script. A name not yet cached
	/// for the type is looked up once and stored, null included. Types absent from the cache were
	/// not found in Start, so they are logged and not invoked.
	/// </summary>
	void doMethods (MonoBehaviour[] mbs, string methodName, GameObject[] parameters = null)
	{
		foreach (MonoBehaviour mb in mbs) {
			//need check in every frame
			if (mb == null || !mb.isActiveAndEnabled) {
				continue;
			}
			Dictionary<string, MethodInfo> dictMethod;
			Type t = mb.GetType ();
			if (dictTypeMethod.TryGetValue (t, out dictMethod)) {
				MethodInfo mi = null;
				if (!dictMethod.TryGetValue (methodName, out mi)) {
					mi = t.GetMethod (methodName, BINDING_FLAGS);
					dictMethod.Add (methodName, mi);
				}
				if (mi != null) {
					mi.Invoke (mb, parameters);
				}
			} else {
				DebugLog.logError ("Should not Happen! " + t.Name + ", " + methodName);
				DebugLog.logError (StackTraceUtility.ExtractStackTrace ());
			}
		}
	}

	/// <summary>
	/// Every state of a playing Animation is sampled at NTime.time wrapped to the clip length.
	/// Example: time 7.5 on a 2 s clip samples 1.5.
	/// </summary>
	void doAnimation ()
	{
		float time = NTime.time;
		foreach (Animation anim in animations) {
			//need check in every frame
			if (anim == null || !anim.isActiveAndEnabled || !anim.isPlaying) {
				continue;
			}
			foreach (AnimationState clip in anim) {

				bool isVisible = true;


				switch (anim.cullingType) {
				//Always animate. Always animate the entire character.Therefore it is very important to ensure that skinned meshes are never onscreen without animations updating.
				case AnimationCullingType.AlwaysAnimate:
					break;
				//Any other culling type: animate only when the clip bounds are visible to the camera.
				default:
					Bounds clipBounds = clip.clip.localBounds;
					// localBounds are shifted by the object's position only; its rotation and
					// scale are not applied.
					clipBounds.center += anim.gameObject.transform.position;
					isVisible = isVisibleToCamera (clipBounds);
					break;
				}
				
				if (isVisible) {
					clip.clip.SampleAnimation (anim.gameObject, time % clip.clip.length);
				}
			}
		}
	}

	/// <summary>
	/// Moves agents along their path corners by hand. A path is recomputed only for a new agent, or
	/// when its destination has moved more than 0.0001. Agents with a null or finished entry are
	/// skipped on later calls even if their destination changes. Steps use Time.deltaTime.
	/// </summary>
	void doNavMeshMove ()
	{
		NavMeshAgent[] NavMeshAgents = FindObjectsOfType<NavMeshAgent> ();
		NavData nd = null;
		foreach (NavMeshAgent nm in NavMeshAgents) {
			//need check in every frame
			if (nm == null || !nm.isActiveAndEnabled) {
				continue;
			}

			bool CalculatePath = false;
			if (dictNav.TryGetValue (nm, out nd)) {
				if (nd == null || nd.path == null) {
					continue;
				} else {
					if (nd.checkDestinationChanged (nm.destination)) {
						CalculatePath = true;
					}
				}
			} else {
				CalculatePath = true;
			}

			if (CalculatePath) {
				NavMeshPath path = new NavMeshPath ();
				if (!nm.CalculatePath (nm.destination, path) || path.corners.Length < 2) {
					dictNav [nm] = null;
					continue;
				} else {
					nd = new NavData (nm.destination, path);
					if (dictNav.ContainsKey (nm)) {
						dictNav [nm] = nd;
					} else {
						dictNav.Add (nm, nd);
					}
				}
			}
			Vector3 newPosition;
			float angleLerp;
			Vector3 dirEuler;
			// angleLerp grows by angularSpeed times the elapsed time on the current segment, so it
			// passes 1 quickly. Quaternion.Lerp clamps it, which makes the turn complete.
			if (nd.getNextPosition (nm.speed, nm.angularSpeed, Time.deltaTime, out newPosition, out angleLerp, out dirEuler)) {
				nm.gameObject.transform.position = newPosition;
				nm.gameObject.transform.rotation = Quaternion.Lerp (nm.gameObject.transform.rotation, Quaternion.LookRotation (dirEuler), angleLerp);  
			} else {
				nd.Finish ();
			}
		}
	}

	/// <summary>
	/// Only live, looping systems are simulated. Each one is tested as a box at its position with
	/// extents looked up by name, and only visible ones are simulated to NTime.time.
	/// </summary>
	void doParticles (ParticleSystem[] allParticles)
	{
		foreach (ParticleSystem ps in allParticles) {
			//need check in every frame
			if (ps == null || !ps.IsAlive () || !ps.loop) {
				continue;
			}
			Bounds defaultBounds = new Bounds ();
			defaultBounds.center = ps.gameObject.transform.position;
			Vector3 exts;
			if (!particleExtents.TryGetValue (ps.name, out exts)) {
				exts = defaultExtent;
			}
			defaultBounds.extents = exts;
			if (isVisibleToCamera (defaultBounds)) {
				ps.Simulate (NTime.time);
			}
		}
	}

	bool isVisibleToCamera (Bounds bounds)
	{
		return GeometryUtility.TestPlanesAABB (mainCameraPlanes, bounds);
	}

	/// <summary>
	/// Holds progress along one path segment. index is the segment's start corner; dir and distance
	/// are the unit direction and length to the next corner. runDistance and runEuler accumulate
	/// from the segment's start. The constructor needs at least two corners, which doNavMeshMove
	/// checks.
	/// </summary>
	class NavData
	{
		public NavMeshPath path;
		public Vector3 destination;
		public int index;
		public Vector3 dir;
		public float distance;
		float runDistance;
		float runEuler;

		public NavData (Vector3 _destination, NavMeshPath _path)
		{
			path = _path;
			destination = _destination;
			index = 0;
			CalcNextCorner ();
		}

		private void CalcNextCorner ()
		{
			dir = path.corners [index + 1] - path.corners [index];
			distance = dir.magnitude;
			dir = dir.normalized;
			runDistance = 0;
			runEuler = 0;
		}

		public bool getNextPosition (float speed, float angleSpeed, float deltaTime, out Vector3 newPosition, out float angleLerp, out Vector3 dirEuler)
		{
			runDistance += speed * deltaTime;
			runEuler += angleSpeed * deltaTime;
			// Lerp clamps the fraction at 1, so an overshoot stops at the corner and the leftover
			// distance is dropped. Example: distance 4 with speed 3.5 over 0.5 s places the agent
			// 1.75/4, about 44%, along the segment.
			newPosition = Vector3.Lerp (path.corners [index], path.corners [index + 1], runDistance / distance);
			angleLerp = runEuler;
			dirEuler = dir;
			if (runDistance > distance) {
				// The last segment starts at corner Length-2. Passing its end returns false, and
				// doNavMeshMove then calls Finish.
				if (index < path.corners.Length - 2) {
					index += 1;
					CalcNextCorner ();
				} else {
					return false;
				}
			}
			return true;
		}

		public bool checkDestinationChanged (Vector3 _destination)
		{
			_destination = _destination - destination;
			// A move of 0.0001 units or less counts as unchanged.
			return _destination.magnitude > 0.0001f;
		}

		public void Finish ()
		{
			path = null;
			distance = 0;
			index = 0;
			runDistance = 0;
		}
	}
    
    
	/// <summary>
	/// Wall-clock timer on DateTime.Now ticks of 100 ns. begin anchors getElapsed, while beginStep
	/// and beginFrame are the per-step and per-frame marks that their getters advance.
	/// getElapsedStep returns 0 until Start is called after the last reset.
	/// </summary>
	class TimeProfiler
	{
		private bool isStarting;
		private long begin;
		private long beginStep;
		private long beginFrame;

		public TimeProfiler ()
		{
			isStarting = false;
			reset ();
		}

		public void Start ()
		{
			isStarting = true;
			begin = DateTime.Now.Ticks;
			beginStep = begin;
		}

		public long getElapsedStep ()
		{
			if (!isStarting) {
				return 0;
			}
			long was = beginStep;
			beginStep = DateTime.Now.Ticks;
			return beginStep - was;
		}

		public long getElapsedFrame ()
		{
			long was = beginFrame;
			beginFrame = DateTime.Now.Ticks;
			return beginFrame - was;
		}

		public long getElapsed ()
		{
			return DateTime.Now.Ticks - begin;
		}

		public void reset ()
		{
			isStarting = false;
			begin = DateTime.Now.Ticks;
			beginStep = begin;
		}

		public void resetStep ()
		{
			beginStep = DateTime.Now.Ticks;
			beginFrame = DateTime.Now.Ticks;
		}

		public static float toS (long ticks)
		{
			// There are 10000 ticks per millisecond and 1000 ms per second; for example,
			// 25,000,000 ticks is 2.5 s.
			return (float)ticks / 10000 / 1000;
		}

		public static float toMS (long ticks)
		{
			return (float)ticks / 10000;
		}

		/// <summary>
		/// Joins the values, each followed by " ,"; for example, 1 and 2 give "1 ,2 ,".
		/// </summary>
		public static string toMS (params float[] ticks)
		{
			string all = string.Empty;
			foreach (float t in ticks) {
				all += t + " ,";
			}
			return all;
		}


	}
}
