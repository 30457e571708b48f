/*
 * Entry scene that sets the UI language, switches to fullscreen and lets the Benchmark instance
 * decide whether to start automatically. A value of 1 loads the Marooned loading scene and 2 sends
 * a device report after 3 seconds. Any other value stays on this scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using ZXing;
using com.galbevio.benchmark;
using MultiLanguage;
using SimpleJson;

public class OnLoadUWP : MonoBehaviour {
	
	private string maroonedStr = "Marooned";
	private string gardenStr = "Garden";
	private Benchmark bench = Benchmark.Instance;
	
	void Awake () {
		Application.targetFrameRate = 20;
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		
		try{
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
		Screen.SetResolution (0, 0, true);
		int autoRun = bench.AutoRun();
		if(autoRun == 1){
			Application.LoadLevelAsync("LoadingMarooned");
		}else if(autoRun == 2){
			StartCoroutine(gotoInfo());
		}
	}
	
	IEnumerator gotoInfo(){
		yield return new WaitForSeconds (3f);
		// Builds a flat JSON object by string concatenation, with every value written as a quoted
		// string. "brand" holds the device type, and "imei" and "duid" both hold
		// deviceUniqueIdentifier.
		string sysinfo = "{";
		sysinfo += "\"model\":\"" + SystemInfo.deviceModel + "\",";
		sysinfo += "\"device\":\"" + SystemInfo.deviceName + "\",";
		sysinfo += "\"brand\":\"" + SystemInfo.deviceType + "\",";
		sysinfo += "\"imei\":\"" + SystemInfo.deviceUniqueIdentifier + "\",";
		sysinfo += "\"duid\":\"" + SystemInfo.deviceUniqueIdentifier + "\",";
		sysinfo += "\"glRenderer\":\"" + SystemInfo.graphicsDeviceName + "\",";
		sysinfo += "\"glType\":\"" + SystemInfo.graphicsDeviceType + "\",";
		sysinfo += "\"glVendor\":\"" + SystemInfo.graphicsDeviceVendor + "\",";
		sysinfo += "\"glVersion\":\"" + SystemInfo.graphicsDeviceVersion + "\",";
		sysinfo += "\"glMem\":\"" + SystemInfo.graphicsMemorySize + "\",";
		sysinfo += "\"cpuinfo\":\"" + SystemInfo.processorType + "\",";
		sysinfo += "\"cpuCount\":\"" + SystemInfo.processorCount + "\",";
		sysinfo += "\"memory\":\"" + SystemInfo.systemMemorySize + "\",";
		sysinfo += "\"system\":\"" + SystemInfo.operatingSystem + "\",";
		// "width" and "height" come from the display's current resolution. "resolution" is the
		// game window size from Screen.width and Screen.height.
		sysinfo += "\"width\":\"" + Screen.currentResolution.width + "\",";
		sysinfo += "\"height\":\"" + Screen.currentResolution.height + "\",";
		sysinfo += "\"resolution\":\"" + Screen.width + "x" + Screen.height + "\"";
		sysinfo += "}";
		// The report goes to the Benchmark instance before the synchronous switch to the "Empty"
		// scene.
		bench.onStartCallBack(sysinfo);
		Application.LoadLevel("Empty");
		yield return null;
	}
}
