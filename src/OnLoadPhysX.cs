/*
 * Runs the physics test sequence and reports the result to the Android host. doStart finds the
 * score file, loads it into the shared Benchmark instance and, on Android, has the current
 * activity run two image-processing steps. It then runs and saves the Physics_3D test and starts
 * doFinish, which notifies the activity and quits. The progress image fills by a third after each
 * step.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using com.galbevio.benchmark;

public class OnLoadPhysX : MonoBehaviour {
	
	private Image imgProgress;
	private string scorefile = string.Empty;

	void Awake () {
		Application.targetFrameRate = 10;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	// Use this for initialization
	void Start () {
		// The progress image is looked up before doStart starts, because every step sets its
		// fillAmount.
		imgProgress = GameObject.Find("ImageProgress").GetComponent<Image>();
		StartCoroutine (doStart());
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
		Text text = GameObject.Find ("Text").GetComponent<Text>();
		try{
			GameObject.Find ("Text2").GetComponent<Text>().text = MultiLanguage.Language.getString("testing_wait");
		}catch{}
		// The activity's getScorePath replaces the default folder only if it returns more than 5
		// characters. If the call fails, the persistentDataPath file is used.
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
		Benchmark bench = Benchmark.Instance;
		bench.loadScore(scorefile);

		if(Application.platform == RuntimePlatform.Android)
		{
			text.text = BenchmarkID.getTestNameById(BenchmarkID.IMG_Fisheye);
			// Each one-second wait lets the new test name be drawn before the blocking call that
			// follows.
			yield return new WaitForSeconds(1);
			try{
				AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call ("ImageProcessing1");
			}catch{}
			imgProgress.fillAmount = 0.33f;
			text.text = BenchmarkID.getTestNameById(BenchmarkID.IMG_Blur);
			yield return new WaitForSeconds(1);
			try{
				AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call ("ImageProcessing2");
			}catch{}
			imgProgress.fillAmount = 0.66f;
		}
		
		text.text = BenchmarkID.getTestNameById(BenchmarkID.Physics_3D);
		yield return new WaitForSeconds(1);
		// doBenchmark runs synchronously and its result is saved under the same id. On platforms
		// other than Android, the bar goes straight from empty to full.
		bench.saveScore(BenchmarkID.Physics_3D, bench.doBenchmark(BenchmarkID.Physics_3D, string.Empty));
		imgProgress.fillAmount = 1;
		bench.finishTests();
		testFinish();
		yield return null;
	}
	
	IEnumerator doFinish(){
		yield return new WaitForSeconds (0.5f);

		if(Application.platform == RuntimePlatform.Android)
		{
			try{
				AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
				// Sends the score file path with the value 0 to the activity, then asks it to
				// finish. Exceptions from either call are ignored, so Application.Quit still runs.
				jo.Call<int>("SendUnityMessage", new object[]{scorefile, 0});
			}catch{}
		}
		if(Application.platform == RuntimePlatform.Android){
			try{
				AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call ("FinishUnity");
			}catch{}
		}
		Application.Quit();
		yield return null;
	}
	
	private void testFinish(){
		StartCoroutine(doFinish());
	}
}
