/*
 * Startup loading screen. It saves the screen size in PlayerPrefs, switches to a smaller
 * fullscreen resolution, selects the "Garden" quality level and fills the localized and GPU
 * labels. It then loads either "LoadingGarden" or "Marooned" while showing a progress label.
 * quitApp reads the saved size back when the app is paused.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using MultiLanguage;

public class LoadingScript : MonoBehaviour {
	
	private string graphicsVersion;
	private string loadingStr = "Loading";

	void Awake () {
		Application.targetFrameRate = 20;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	void Start () {
		PlayerPrefs.SetInt("scree_width", Screen.width);
		PlayerPrefs.SetInt("scree_height", Screen.height);
		PlayerPrefs.Save();
		
		int w = Screen.currentResolution.width;
		int h = Screen.currentResolution.height;
		// The default is two thirds of the native size, truncated, so 1280x800 gives 853x533.
		// 1920x1080 is fixed at 1280x720. Wider displays get width 1280 with the height kept to
		// the aspect ratio, so 2560x1440 also gives 1280x720.
		int w1 = (int)(w*2/3.0);
		int h1 = (int)(h*2/3.0);
		if(w == 1920 && h == 1080){
			w1 = 1280;
			h1 = 720;
		}else if(w > 1920){
			w1 = 1280;
			h1 = (int)((double)w1 * h / w);
		}
		Screen.SetResolution (w1, h1, true);

		// The first level named "Garden" is applied along with its expensive changes. If no level
		// has that name, the quality level is left unchanged.
		string[] names = QualitySettings.names;
		for (int i = 0; i < names.Length; i++) {
			if(names[i] == "Garden"){
				QualitySettings.SetQualityLevel(i,true);
				break;
			}
		}

		// If either lookup throws, loadingStr keeps "Loading" and TextInfo keeps its scene text.
		try{
			loadingStr = Language.getString("loading");
			GameObject.Find("TextInfo").GetComponent<Text>().text = Language.getString("BID_3D_Marooned");
		}catch{}
		graphicsVersion = SystemInfo.graphicsDeviceVersion;
		{
			string tmp = graphicsVersion;
			// Version strings longer than 24 characters are cut to 24 characters plus "...".
			if(tmp.Length > 24)
			{
				tmp = tmp.Substring(0,24) + "...";
			}
			GameObject.Find("TextInfo2").GetComponent<Text>().text = tmp;
		}
		GameObject img = GameObject.Find ("ImageLogo");
		// Uses the requested size w1 x h1 with integer division, so at 1280x720 the logo sits at
		// (580, -300).
		img.GetComponent<Image>().rectTransform.anchoredPosition = new Vector2( w1/2-60, 60-h1/2);
		StartCoroutine(loadScene());
	}
	
	IEnumerator loadScene(){
		yield return new WaitForSeconds (0.1f);
		AsyncOperation async;
		// OpenGL ES 2.0 devices and shader levels below 30 load the lighter "LoadingGarden" scene.
		// All other devices load "Marooned".
		if(graphicsVersion.StartsWith("OpenGL ES 2.0")){
			async = Application.LoadLevelAsync("LoadingGarden");
		}else if(SystemInfo.graphicsShaderLevel < 30){
			async = Application.LoadLevelAsync("LoadingGarden");
		}else{
			async = Application.LoadLevelAsync("Marooned");
		}
		int displayProgress = 0;
		int toProgress = 0;
		GameObject load = GameObject.Find ("TextLoading");
		while(!async.isDone){
			toProgress = (int)(async.progress * 100);
			if(displayProgress < 98){
				displayProgress++;
			}
			if(toProgress > displayProgress){
				displayProgress = toProgress;
			}
			load.GetComponent<Text>().text = loadingStr + " " + displayProgress.ToString() + "%";
			yield return new WaitForSeconds(0.1f);
		}
		yield return async;
	}
	
	void OnApplicationPause(bool pauseStatus) 
	{
		if (pauseStatus) {
			quitApp();
		}
	}
	
	/// <summary>
	/// Before quitting, this restores the frame rate, the sleep setting and the screen size saved
	/// in Start. A missing key reads as 0.
	/// </summary>
	private void quitApp(){
		Application.targetFrameRate = 0;
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		
		int width = PlayerPrefs.GetInt("scree_width", 0);
		int height = PlayerPrefs.GetInt("scree_height", 0);
		
		Screen.SetResolution (width, height, true);
		
		Application.Quit();
	}
}
