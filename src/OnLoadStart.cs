/*
 * Start screen that sets the UI language and asks the Android host how to launch. Depending on the
 * answer it jumps to a test scene, resets the scores, or shows the stored Marooned and Garden
 * frame rates. The Benchmark singleton holds the scores read from the score file. getURI and
 * Encode turn a saved JSON payload into a QR code texture for showScores.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using ZXing;
using com.galbevio.benchmark;
using MultiLanguage;
using SimpleJson;

public class OnLoadStart : MonoBehaviour {
	
	private Text textInfo;
	private string maroonedStr = "Marooned";
	private string gardenStr = "Garden";
	private Benchmark bench = Benchmark.Instance;
	
	// Initialization
	void Awake () {
		Application.targetFrameRate = 20;
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		
		try{
			// Generic and simplified Chinese map to 1, traditional Chinese to 2 and every other
			// language to 0. If setLang throws, the exception is ignored.
			if(Application.systemLanguage == SystemLanguage.ChineseSimplified)
			{
				Language.setLang(1);
			}else if(Application.systemLanguage == SystemLanguage.ChineseTraditional)
			{
				Language.setLang(2);
			}else if(Application.systemLanguage == SystemLanguage.Chinese)
			{
				Language.setLang(1);
			}else
			{
				Language.setLang(0);
			}
		}catch{}
		DebugLog.enable (false);
	}

	// Use this for initialization
	void Start () {
		textInfo = GameObject.Find ("Text").GetComponent<Text>();
		try{
			string str1 = Language.getString("app_name");
			maroonedStr = Language.getString("SID_3D_MAROONED");
			gardenStr = Language.getString("SID_3D_GARDEN");
			GameObject.Find ("TextTitle").GetComponent<Text>().text = str1;
			GameObject.Find ("TextButton").GetComponent<Text>().text = Language.getString("start");
			GameObject.Find ("TextExit").GetComponent<Text>().text = Language.getString("exit");
		}catch{}
		int loadtype = 1;
		if(Application.platform == RuntimePlatform.Android)
		{
			try{
				AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
				// Outside Android, or when this call fails, loadtype stays 1, which leads to the
				// score display.
				loadtype = jo.Call<int>("getLoadType");
			}catch{}
			bench.checkShadow();
		}

		// Values of 10 or more turn on debug logging and then drop by 10, so 14 behaves like 4
		// with logging on.
		if(loadtype >= 10)
		{
			DebugLog.enable (true);
			loadtype-=10;
		}
		
		// 0 and 8 start the Marooned run, 2 opens Garden loading and 3 opens PhysX. 4 clears the
		// scores in the persistentDataPath file before PhysX, and any other value shows the
		// scores.
		if(loadtype == 0 || loadtype == 8)
		{
			onClick ();
		}else if(loadtype == 2){
			Application.LoadLevelAsync("LoadingGarden");
		}else if(loadtype == 3)
		{
			Application.LoadLevelAsync("PhysX");
		}else if(loadtype == 4)
		{
			string scorefile = Application.persistentDataPath + "/unity.data";
			bench.loadScore(scorefile);
			bench.resetScore();
			bench.writeScore();
			Application.LoadLevelAsync("PhysX");
		}else{
			StartCoroutine (showScores3D());
		}
		// This runs after the dispatch, so the exit button and the QR image are hidden in every
		// case.
		GameObject.Find ("ButtonExit").SetActive (false);
		GameObject.Find("QRCodeImg").SetActive (false);
	}
	
	private string getURI(){
		string url = string.Empty;
		try{
			// The stored payload and a random number in [0, 86745) are passed to bench.getString,
			// whose result is parsed as JSON.
			string str = PlayerPrefs.GetString("last_uri_data");
			int rnd = Random.Range(0, 86745);
			string ret = bench.getString(str, rnd);
			{
			JsonObject json = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(ret);
				object obj;
	            // A URL is returned only when "isdata" is "1", "data" has a "url" and that URL
	            // starts with "http". Otherwise, or on any exception, the result is the empty
	            // string.
	            if(json.TryGetValue("isdata", out obj))
	            {
					string status = obj.ToString();
					if(status == "1")
					{
		            	if(json.TryGetValue("data", out obj))
		            	{
		            		JsonObject data = (JsonObject)obj;
		            		if(data.TryGetValue("url", out obj))
		            		{
		            			string tmp = obj.ToString();
		            			if(tmp.StartsWith("http"))
		            			{
		            				url = tmp;
		            			}
		            		}
		            	}
					}
	            }
			}
		}catch{}
		return url;
	}
	
	private Color32[] Encode(string URI, int width, int height)
	{
		// Margin 0 lets the QR code fill the whole width x height area. Write returns its pixel
		// colors for SetPixels32.
		BarcodeWriter writer = new BarcodeWriter {
			Format = BarcodeFormat.QR_CODE,
			Options = new ZXing.QrCode.QrCodeEncodingOptions {
				Height = height,
				Width = width,
				Margin = 0
			}
		};
		
		return writer.Write(URI);
	}
	
	IEnumerator showScores(){
		string lastStr = string.Empty;
		string scorefile = Application.persistentDataPath + "/unity.data";
		bench.loadScore(scorefile);
		// The total line comes first, followed by one line per id from SID_MIN up to but not
		// including SID_ALL.
		lastStr = BenchmarkID.getScoreNameById(BenchmarkID.SID_ALL) + " : " + bench.getScore(BenchmarkID.SID_ALL) + "\n\n";
		DebugLog.log (lastStr);
		for(int i=BenchmarkID.SID_MIN; i<BenchmarkID.SID_ALL; i++)
		{
			string str = BenchmarkID.getScoreNameById(i) + " : " + bench.getScore(i); 
			lastStr += str + "\n";
			DebugLog.log (str);
		}
		
		textInfo.text = lastStr;
		
		{
			string url = getURI();
			try{
			// A URL of 5 characters or fewer makes the QR image fully transparent. A longer one is
			// drawn into a 256x256 texture.
			if(url.Length > 5)
			{
				Texture2D encoded = new Texture2D (256, 256);
				var color32 = Encode (url, encoded.width, encoded.height);
				encoded.SetPixels32(color32);
				encoded.Apply();
				
				{
					RawImage rimg = GameObject.Find("QRCodeImg").GetComponent<RawImage>();
					rimg.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
					rimg.texture = encoded;
				}
			}
			else
			{
				{
					RawImage rimg = GameObject.Find("QRCodeImg").GetComponent<RawImage>();
					rimg.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
				}
			}
			}catch{}
		}
		yield return null;
	}
	
	IEnumerator showScores3D(){
		string lastStr = string.Empty;
		string scorefile = Application.persistentDataPath + "/unity.data";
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
		// Scores are stored as FPS times 1000, so 30000 shows as 30.00 FPS.
		double fpsm = bench.getScore(BenchmarkID.Marooned_3D) / 1000.0;
		double fpsg = bench.getScore(BenchmarkID.Garden_3D) / 1000.0;

		string info = maroonedStr + " :\t" + fpsm.ToString("F") + " FPS\n" +
				gardenStr + " :\t" + fpsg.ToString("F") + " FPS";
		
		textInfo.text = info;

		yield return null;
	}

	private void onClick(){
		// The button is disabled before the load starts, so it cannot start a second load.
		GameObject.Find ("Button").GetComponent<Button>().interactable = false;
		Application.LoadLevelAsync("LoadingMarooned");
	}
	
	private void onClickExit(){
		Application.Quit();
	}
}
