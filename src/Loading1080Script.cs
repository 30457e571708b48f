/*
 * Loading screen that picks the benchmark resolution, reads the render type from the Android host,
 * selects the Garden quality level and loads the Garden scene asynchronously while showing its
 * progress.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Loading1080Script : MonoBehaviour
{
	string loadingStr = "loading";

	void Awake ()
	{
		// 20 fps while loading, and the screen stays on.
		Application.targetFrameRate = 20;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void Start ()
	{
		NTime.isManualTick = false;
		int owidth = PlayerPrefs.GetInt ("scree_width", 0);
		int oheight = PlayerPrefs.GetInt ("scree_height", 0);
		// A saved size below 200 x 150 counts as unset, and the current screen size is used
		// instead.
		if (owidth < 200) {
			owidth = Screen.width;
		}
		if (oheight < 150) {
			oheight = Screen.height;
		}
		int width = 1920;
		// Width is fixed at 1920 and height follows the screen's aspect, but height is never under
		// 1080. Example: 2560x1440 gives 1080, while a 1080x2400 portrait screen gives 4266.
		int height = width * oheight / owidth;
		if (height < 1080 + 3) {
			height = 1080;
		}
		// A screen smaller in both directions keeps its own size.
		if (owidth < width && oheight < height) {
			width = owidth;
			height = oheight;
		}
		Screen.SetResolution (width, height, true);
		try {
			loadingStr = MultiLanguage.Language.getString ("loading");
			GameObject.Find ("TextName").GetComponent<Text> ().text = MultiLanguage.Language.getString ("BID_3D_Garden");
		} catch {
		}

		PlayerPrefs.SetInt ("RenderType", 0);
		if (Application.platform == RuntimePlatform.Android) {
			try {
				AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
				int rType = jo.Call<int> ("getRenderType");
				PlayerPrefs.SetInt ("RenderType", rType);
			} catch {
			}
		}
		PlayerPrefs.Save ();

		string[] names = QualitySettings.names;
		for (int i = 0; i < names.Length; i++) {
			if (names [i] == "Garden") {
				QualitySettings.SetQualityLevel (i, true);
				break;
			}
		}
		Time.fixedDeltaTime = 0.06f;
		GameObject textobj = GameObject.Find ("TextInfo");
		textobj.GetComponent<Text> ().text = width + " x " + height.ToString ();

		GameObject logo = GameObject.Find ("ImageLogo");
		// Shifts the logo from the centre by half the chosen width and height, less 60, toward the
		// bottom right.
		logo.GetComponent<Image> ().rectTransform.anchoredPosition = new Vector2 (width / 2 - 60, 60 - height / 2);

		StartCoroutine (loadScene ());
	}

	IEnumerator loadScene ()
	{
		yield return new WaitForSeconds (0.1f);
		AsyncOperation async = Application.LoadLevelAsync ("Garden");
		int displayProgress = 0;
		int toProgress = 0;
		GameObject load = GameObject.Find ("TextLoading");
		while (!async.isDone) {
			toProgress = (int)(async.progress * 100);
			// The shown percentage rises by one point every 0.1 s up to 98, and jumps to the real
			// progress when that is higher, so it keeps moving while loading stalls.
			if (displayProgress < 98) {
				displayProgress++;
			}
			if (toProgress > displayProgress) {
				displayProgress = toProgress;
			}
			load.GetComponent<Text> ().text = loadingStr + " " + displayProgress.ToString () + "%";
			yield return new WaitForSeconds (0.1f);
		}
		yield return async;
	}

	void OnApplicationPause (bool pauseStatus)
	{
		if (pauseStatus) {
			quitApp ();
		}
	}

	void quitApp ()
	{
		Application.targetFrameRate = 0;
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		Application.Quit ();

	}
}
