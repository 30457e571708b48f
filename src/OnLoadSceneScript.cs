/*
 * Measures the frame rate of the running 3D scene and turns it into a weighted score. Start
 * records the starting frame and time. doStart shows the resolution and shadow support and works
 * out the render code. doFinish, started through testFinish, computes FPS since Start and applies
 * penalties based on the fields doStart set. It then writes the score and a device report, and
 * loadNext restores the saved screen size and moves to the next scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using com.galbevio.benchmark;
using MultiLanguage;

public class OnLoadSceneScript : MonoBehaviour {
	
	private double realTime = 1;
	private int frameCount = 0;
	private int startFrame = 0;
	private double startTime = 0;
	private bool realtimeShadows = false;

	private int render = 0;
	private int width, height;
	private string scorefile = string.Empty;
	
	/// <summary>
	/// renderType comes from the "RenderType" pref. Only an exact match with this value switches
	/// the main camera to deferred shading.
	/// </summary>
	const int DeferredShading = 1625;
	private int renderType = 0;
	
	// Initialization
	void Awake () {
		Application.targetFrameRate = 60;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	// Use this for initialization
	void Start () {
		startFrame = Time.frameCount;
		startTime = Time.time;
		
		realTime = 1;
		frameCount = 0;

		renderType = PlayerPrefs.GetInt("RenderType", 0);

		StartCoroutine(doStart());
	}
	
	void OnApplicationPause(bool pauseStatus) 
	{
		if (pauseStatus) {
			quitApp();
		}
	}
	
	private void quitApp(){
		Application.targetFrameRate = 0;
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		
		Application.Quit();
	}
	
	IEnumerator doStart(){
		GameObject txtInfo = GameObject.Find ("TextInfo");
		GameObject txtTitle = GameObject.Find ("TextTitle");
		width = Screen.width;
		height = Screen.height;
		txtInfo.GetComponent<Text> ().rectTransform.anchoredPosition = new Vector2 (170-width/2, 70-height/2);
		txtTitle.GetComponent<Text> ().rectTransform.anchoredPosition = new Vector2 (170-width/2, 70-height/2);
		string rts_yes = "Yes";
		string rts_no = "No";
		try{
			rts_yes = Language.getString("rts_yes");
			rts_no = Language.getString("rts_no");
			string title = Language.getString("resolution") + ":\n" +
					Language.getString("real_time_shadow") + ":";
			txtTitle.GetComponent<Text>().text = title;
		}catch{}
		
		if(renderType == DeferredShading)
		{
			Camera.main.renderingPath = RenderingPath.DeferredShading;
		}
		
		// actualRenderingPath is read after this wait, and it can differ from the path that was
		// requested.
		yield return new WaitForSeconds (0.5f);
		
		realtimeShadows = SystemInfo.supportsShadows;
		bool forwardRender = false;
		RenderingPath rp = Camera.main.actualRenderingPath;
		// Render codes are 1 for deferred lighting, 2 for deferred shading, 3 for forward, 4 for
		// vertex lit and 0 for anything else. forwardRender is set only for codes 1 to 3.
		if(rp == RenderingPath.DeferredLighting)
		{
			render = 1;
		}else if(rp == RenderingPath.DeferredShading)
		{
			render = 2;
		}else if(rp == RenderingPath.Forward)
		{
			render = 3;
		}else if(rp == RenderingPath.VertexLit)
		{
			render = 4;
		}else
		{
			render = 0;
		}
		if(render != 4 && render != 0)
		{
			forwardRender = true;
		}
		
		string info = string.Empty;
		info += width.ToString() + " x " + height.ToString() + "\n";
		info += realtimeShadows ? rts_yes :rts_no;
		txtInfo.GetComponent<Text>().text = info;
		// The info text turns red when the render code is 0 or 4, or when shadows are unsupported.
		if(!forwardRender || !realtimeShadows)
		{
			txtInfo.GetComponent<Text>().color = Color.red;
		}
	}
	
	IEnumerator doFinish(){
		yield return new WaitForSeconds (2.5f);
		// Frames and time are counted from Start, so the 2.5 s wait and doStart's setup are part
		// of the average.
		frameCount = Time.frameCount - startFrame;
		realTime = Time.time - startTime;
		
		double FPS = frameCount / realTime;
		
		DebugLog.log ("Finish called : " + frameCount + " , " + realTime.ToString("F") + " , " + FPS.ToString("F"));
		
		bool supportedFog = true;
		bool supportedBloom = true;
		
		// If the camera or an effect is missing, the exception leaves that flag, and any flag
		// after it, at true.
		try{
			UnityStandardAssets.ImageEffects.BloomOptimized bloom = 
				GameObject.Find("Main Camera").GetComponent <UnityStandardAssets.ImageEffects.BloomOptimized>();
			supportedBloom = bloom.isActiveAndEnabled;
			UnityStandardAssets.ImageEffects.GlobalFog fog = 
				GameObject.Find("Main Camera").GetComponent <UnityStandardAssets.ImageEffects.GlobalFog>();
			supportedFog = fog.isActiveAndEnabled;
		}catch{
		}
		
		// Example: 30.0 FPS gives 30000, with the +0.5 rounding to nearest. Missing bloom keeps
		// 90%, missing fog keeps 85%, codes 0 and 4 divide by 3, deferred shading multiplies by
		// 1.5 and missing shadows divide by 3. At 960x540 the scale is 0.25, so 30000 becomes
		// 7500, and a low-shadow device then gets 7500*82/100 = 6150.
		int scorei = (int)(FPS * 1000 + 0.5);
		if(!supportedBloom){
			scorei = scorei * 9 / 10;
		}
		if(!supportedFog){
			scorei = scorei * 85 / 100;
		}
		if(render < 1 || render > 3){
			scorei /= 3;
		}
		else if(render == 2){
			scorei = scorei * 3 / 2;
		}
		
		if(!realtimeShadows){
			scorei /= 3;
		}
		// Scaling applies only when the width or height is below 1920x1080, using pixel count over
		// 1920*1080. If that ratio is still 1 or more, as with 2560x1000, the score is unchanged.
		if(width < 1920 || height < 1080){
			double per = (1.0*width*height) / (1920.0 * 1080.0);
			if(per < 1){
				double scored = scorei * per;
				scorei = (int)scored;
			}
		}
		
		Benchmark bench = Benchmark.Instance;
		if(bench.isLowShadow())
		{
			scorei = scorei * 82 / 100;
		}
		
		// Uses the same path rule as the other scenes: getScorePath from the Android activity wins
		// only if it returns more than 5 characters.
		scorefile = Application.persistentDataPath + "/unity.data";
		string new_path = string.Empty;
		if(Application.platform == RuntimePlatform.Android)
		{
			try{
				AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
				new_path = jo.Call<string>("getScorePath");
			}catch{}
		}
		if(new_path.Length > 5)
		{
			scorefile = new_path + "/unity.data";
		}

		bench.loadScore(scorefile);
		// Stored under Garden_3D, which the start screen reads back as the Garden frame rate.
		bench.saveScore(BenchmarkID.Garden_3D, scorei);
		bench.writeScore();
		
		int rTime = (int)(realTime * 1000);
		string info = FPS.ToString("F") + "\n";
		info += frameCount.ToString() + "\n";
		info += rTime.ToString () + "\n";
		info += "render=" + render.ToString() + "\n";
		info += "shadow=" + realtimeShadows.ToString() + "\n";
		info += "bloom=" + supportedBloom.ToString() + "\n";
		info += "fog=" + supportedFog.ToString() + "\n";
		info += "resolution=" + width.ToString() + "x" + height.ToString() + "\n";
		info += "gshaderlevel=" + SystemInfo.graphicsShaderLevel.ToString() + "\n";
		info += "gmem=" + SystemInfo.graphicsMemorySize + "\n";
		info += "gvendor=" + SystemInfo.graphicsDeviceVendor + "\n";
		info += "gname=" + SystemInfo.graphicsDeviceName + "\n";
		info += "gversion=" + SystemInfo.graphicsDeviceVersion;
		// The device report goes to a second file named like the score file with "1" appended.
		string datafile = scorefile+"1";
		bench.saveData(datafile, info);

		DebugLog.log ("score : " + scorei);
		DebugLog.log (info);
		
		StartCoroutine (loadNext ());
	}
	
	IEnumerator loadNext(){
		yield return new WaitForSeconds (1);
		// The size saved by the loading screen is restored only if it exceeds 320x240 in both
		// dimensions, so missing keys, which read as 0, leave the screen unchanged.
		int width = PlayerPrefs.GetInt("scree_width", 0);
		int height = PlayerPrefs.GetInt("scree_height", 0);
		if(width > 320 && height > 240){
			Screen.SetResolution (width, height, true);
		}
		
		int loadtype = 1;
		if(Application.platform == RuntimePlatform.Android)
		{
			try{
				AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
				loadtype = jo.Call<int>("getLoadType");
				// Sends the score file path to the activity with the value 1.
				jo.Call<int>("SendUnityMessage", new object[]{scorefile, 1});
			}catch{}
		}

		AsyncOperation async = null;
		// Load types 5 and 15 return to "Start". Every other value, including the default 1
		// outside Android, continues to "PhysX".
		if(loadtype != 5 && loadtype != 15)
		{
			async = Application.LoadLevelAsync("PhysX");
		}else
		{
			async = Application.LoadLevelAsync("Start");
		}
		yield return async;
	}
	
	private void OnStartScene2(){
		// If "dog" is not found, the exception also skips hiding "women".
		try{
			GameObject one = GameObject.Find("dog");
			one.SetActive(false);
			one = GameObject.Find("women");
			one.SetActive(false);
		}catch{}
	}
	
	private void testFinish(){
		StartCoroutine(doFinish());
	}
}
