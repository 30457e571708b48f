/*
 * Runs one full benchmark pass on the loading screen and shows its progress. Start binds scene
 * objects by name, resets the view to the RAM group and starts doTest, which runs each test in a
 * fixed order through doTestItem after a pause that shows the test's name. gotoCPU, gotoUX and
 * gotoFinish move the highlight, the colour and the label that showInfo writes to, so they must
 * run between groups in that order. A stop request ends the run at the next check and opens the
 * Start scene; a finished run saves the scores and opens the Empty or Start scene.
 */
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.galbevio.benchmark;

public class OnLoadUX : MonoBehaviour
{
	/// <summary>
	/// Label of the current group; showInfo writes here, and each goto step clears it before
	/// pointing it at the next group's label.
	/// </summary>
	private Text textInfo;

	private Text textInfoRAM;

	private Text textInfoCPU;

	private Text textInfoUX;

	private Text textWait;

	private Text textProgress;

	private Text textProgress_1;

	private Image imageRAM;

	private Image imageCPU;

	private Image imageUX;

	private Button btnStop;

	private GameObject objRAM;

	private GameObject objCPU;

	private GameObject objUX;

	private GameObject objokRAM;

	private GameObject objokCPU;

	private GameObject objokUX;

	/// <summary>
	/// Set by onStopClick and read by doTestItem before and after each test, so a stop takes effect
	/// only once the running test returns.
	/// </summary>
	private bool forceStop;

	/// <summary>
	/// Starts at 40 and gains 2.5 per step: Start's call shows 42, and the 23 tests in doTest then
	/// bring it to exactly 100.
	/// </summary>
	private float progressNum;

	private float waitTime = 2f;

	private Benchmark bench = Benchmark.Instance;

	private Color color_ram = new Color(0.8039216f, 0.16470589f, 0.12156863f);

	private Color color_cpu = new Color(0.827451f, 0.3764706f, 0.03137255f);

	private Color color_ux = new Color(0.34117648f, 0.74509805f, 0.043137256f);

	/// <summary>
	/// Keeps the frame rate at 5 during the run; showScores and gotoEmpty raise it to 20, and
	/// quitApp sets it to 0.
	/// </summary>
	private void Awake()
	{
		Application.targetFrameRate = 5;
	}

	private void Start()
	{
		progressNum = 40f;
		textWait = GameObject.Find("TextWait").GetComponent<Text>();
		textProgress = GameObject.Find("TextProgress").GetComponent<Text>();
		textProgress_1 = GameObject.Find("TextProgress_1").GetComponent<Text>();
		textInfoRAM = GameObject.Find("TextInfoRAM").GetComponent<Text>();
		textInfoCPU = GameObject.Find("TextInfoCPU").GetComponent<Text>();
		textInfoUX = GameObject.Find("TextInfoUX").GetComponent<Text>();
		imageRAM = GameObject.Find("ImageRAM").GetComponent<Image>();
		imageCPU = GameObject.Find("ImageCPU").GetComponent<Image>();
		imageUX = GameObject.Find("ImageUX").GetComponent<Image>();
		// btnStop is bound while ButtonStop is still active, because GameObject.Find does not
		// return inactive objects and the button is hidden further down.
		btnStop = GameObject.Find("ButtonStop").GetComponent<Button>();
		objRAM = GameObject.Find("ImageRAM");
		objCPU = GameObject.Find("ImageCPU");
		objUX = GameObject.Find("ImageUX");
		objokRAM = GameObject.Find("ImageRAMOK");
		objokCPU = GameObject.Find("ImageCPUOK");
		objokUX = GameObject.Find("ImageUXOK");
		// A failing localisation lookup is swallowed, so the screen still starts with its default
		// texts.
		try
		{
			textWait.text = MultiLanguage.Language.getString("testing_wait");
			GameObject.Find("TextStop").GetComponent<Text>().text = MultiLanguage.Language.getString("stop_test");
		}
		catch
		{
		}
		GameObject.Find("ButtonStop").SetActive(false);
		initUI();
		updateProgress();
		StartCoroutine(doTest());
	}

	/// <summary>
	/// Resets the view to the RAM group: only the RAM image stays visible, every check mark is
	/// hidden and all three info labels are emptied.
	/// </summary>
	private void initUI()
	{
		textProgress.color = color_ram;
		textProgress_1.color = color_ram;
		textInfo = textInfoRAM;
		objCPU.SetActive(false);
		objUX.SetActive(false);
		objokRAM.SetActive(false);
		objokCPU.SetActive(false);
		objokUX.SetActive(false);
		textInfoRAM.text = string.Empty;
		textInfoCPU.text = string.Empty;
		textInfoUX.text = string.Empty;
	}

	/// <summary>
	/// Marks RAM as done and shows the CPU group; the old label is cleared before textInfo moves to
	/// the CPU label.
	/// </summary>
	private void gotoCPU()
	{
		textProgress.color = color_cpu;
		textProgress_1.color = color_cpu;
		objokRAM.SetActive(true);
		objRAM.SetActive(false);
		objCPU.SetActive(true);
		textInfo.text = string.Empty;
		textInfo = textInfoCPU;
	}

	private void gotoUX()
	{
		textProgress.color = color_ux;
		textProgress_1.color = color_ux;
		objokCPU.SetActive(true);
		objCPU.SetActive(false);
		objUX.SetActive(true);
		textInfo.text = string.Empty;
		textInfo = textInfoUX;
	}

	private void gotoFinish()
	{
		objokUX.SetActive(true);
		objUX.SetActive(false);
		textInfo.text = string.Empty;
	}

	/// <summary>
	/// The displayed value is truncated, e.g. 42.5 shows as 42; the clamp keeps any extra calls at
	/// 100.
	/// </summary>
	private void updateProgress()
	{
		progressNum += 2.5f;
		if (progressNum > 100f)
		{
			progressNum = 100f;
		}
		textProgress.text = ((int)progressNum).ToString();
	}

	/// <summary>
	/// Pausing the application, e.g. sending it to the background, quits it instead of suspending
	/// the run.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			quitApp();
		}
	}

	private void quitApp()
	{
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		Application.targetFrameRate = 0;
		Application.Quit();
	}

	private void onStopClick()
	{
		btnStop.interactable = false;
		forceStop = true;
	}

	private string showInfo(int id)
	{
		string name = BenchmarkID.getTestNameById(id);
		textInfo.text = name;
		return name;
	}

	private void showInfo(string info)
	{
		textInfo.text = info;
	}

	/// <summary>
	/// Restores the system sleep timeout and a 20 fps cap, then loads the Start scene
	/// asynchronously; used both after a stop and after a normal finish.
	/// </summary>
	private void showScores()
	{
		Application.targetFrameRate = 20;
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		Application.LoadLevelAsync("Start");
	}

	/// <summary>
	/// Runs one test, records its score in the native score store and logs it; returns false when a
	/// stop was requested, after already leaving for the Start scene, so the caller must end the
	/// coroutine.
	/// </summary>
	private bool doTestItem(int id, string path, string name)
	{
		if (forceStop)
		{
			showScores();
			return false;
		}
		// This call blocks the main thread until the test finishes, which is why the stop flag is
		// checked again afterwards.
		int score = bench.doBenchmark(id, path);
		bench.saveScore(id, score);
		updateProgress();
		DebugLog.log(name + " : " + bench.getScore(id));
		if (forceStop)
		{
			showScores();
			return false;
		}
		return true;
	}

	/// <summary>
	/// Each test is preceded by a waitTime pause so its name gets drawn before the blocking test
	/// call holds up the frame.
	/// </summary>
	private IEnumerator doTest()
	{
		forceStop = false;
		yield return new WaitForFixedUpdate();
		yield return new WaitForSeconds(1f);
		int id = 0;
		string name = string.Empty;
		// Image inputs come from streaming assets; Storage, RandomIO and Database share one
		// writable path under persistent data.
		string png = Application.streamingAssetsPath + "/test_png";
		string jpg = Application.streamingAssetsPath + "/test_jpg";
		string data = Application.persistentDataPath + "/testData";
		string scorefile = Application.persistentDataPath + "/unity.data";
		// Loading the scores also records scorefile as the path that finishTests later writes to.
		bench.loadScore(scorefile);
		id = BenchmarkID.RAM_Speed;
		name = showInfo(id);
		yield return new WaitForSeconds(waitTime);
		if (!doTestItem(id, string.Empty, name))
		{
			yield break;
		}
		id = BenchmarkID.RAM_Access;
		name = showInfo(id);
		yield return new WaitForSeconds(waitTime);
		if (!doTestItem(id, string.Empty, name))
		{
			yield break;
		}
		gotoCPU();
		id = BenchmarkID.FFT;
		name = showInfo(id);
		yield return new WaitForSeconds(waitTime);
		if (!doTestItem(id, string.Empty, name))
		{
			yield break;
		}
		id = BenchmarkID.GEMM;
		name = showInfo(id);
		yield return new WaitForSeconds(waitTime);
		if (!doTestItem(id, string.Empty, name))
		{
			yield break;
		}
		id = BenchmarkID.MAP;
		name = showInfo(id);
		yield return new WaitForSeconds(waitTime);
		if (!doTestItem(id, string.Empty, name))
		{
			yield break;
		}
		id = BenchmarkID.PNG_Decode;
		name = showInfo(id);
		yield return new WaitForSeconds(waitTime);
		if (!doTestItem(id, png, name))
		{
			yield break;
		}
		id = BenchmarkID.Physics_2D;
		name = showInfo(id);
		yield return new WaitForSeconds(waitTime);
		if (!doTestItem(id, string.Empty, name))
		{
			yield break;
		}
		id = BenchmarkID.Physics_3D;
		name = showInfo(id);
		yield return new WaitForSeconds(waitTime);
		if (!doTestItem(id, string.Empty, name))
		{
			yield break;
		}
		id = BenchmarkID.MultiThread;
		name = showInfo(id);
		yield return new WaitForSeconds(waitTime);
		if (!doTestItem(id, string.Empty, name))
		{
			yield break;
		}
		id = BenchmarkID.MultiTask;
		name = showInfo(id);
		yield return new WaitForSeconds(waitTime);
		if (!doTestItem(id, string.Empty, name))
		{
			yield break;
		}
		gotoUX();
		id = BenchmarkID.HASH;
		name = showInfo(id);
		yield return new WaitForSeconds(waitTime);
		if (!doTestItem(id, string.Empty, name))
		{
			yield break;
		}
		id = BenchmarkID.Secure;
		name = showInfo(id);
		yield return new WaitForSeconds(waitTime);
		if (!doTestItem(id, string.Empty, name))
		{
			yield break;
		}
		id = BenchmarkID.XML;
		name = showInfo(id);
		yield return new WaitForSeconds(waitTime);
		if (!doTestItem(id, string.Empty, name))
		{
			yield break;
		}
		id = BenchmarkID.Json;
		name = showInfo(id);
		yield return new WaitForSeconds(waitTime);
		if (!doTestItem(id, string.Empty, name))
		{
			yield break;
		}
		id = BenchmarkID.Storage;
		name = showInfo(id);
		yield return new WaitForSeconds(waitTime);
		if (!doTestItem(id, data, name))
		{
			yield break;
		}
		id = BenchmarkID.RandomIO;
		name = showInfo(id);
		yield return new WaitForSeconds(waitTime);
		if (!doTestItem(id, data, name))
		{
			yield break;
		}
		id = BenchmarkID.Database;
		name = showInfo(id);
		yield return new WaitForSeconds(waitTime);
		if (!doTestItem(id, data, name))
		{
			yield break;
		}
		id = BenchmarkID.Chess;
		name = showInfo(id);
		yield return new WaitForSeconds(waitTime);
		if (!doTestItem(id, string.Empty, name))
		{
			yield break;
		}
		id = BenchmarkID.ChineseChess;
		name = showInfo(id);
		yield return new WaitForSeconds(waitTime);
		doTestItem(id, string.Empty, name);
		id = BenchmarkID.Gobang;
		name = showInfo(id);
		yield return new WaitForSeconds(waitTime);
		if (!doTestItem(id, string.Empty, name))
		{
			yield break;
		}
		id = BenchmarkID.IMG_Fisheye;
		name = showInfo(id);
		yield return new WaitForSeconds(waitTime);
		if (!doTestItem(id, jpg, name))
		{
			yield break;
		}
		id = BenchmarkID.IMG_Blur;
		name = showInfo(id);
		yield return new WaitForSeconds(waitTime);
		if (!doTestItem(id, jpg, name))
		{
			yield break;
		}
		id = BenchmarkID.IMG_Decode;
		name = showInfo(id);
		yield return new WaitForSeconds(waitTime);
		if (!doTestItem(id, jpg, name))
		{
			yield break;
		}
		// Scores are finalised and written before the scene changes; the finish callback then
		// receives the same score path.
		bench.finishTests();
		gotoFinish();
		// Auto runs go to the Empty scene; otherwise the Start scene is opened to show the scores.
		if (bench.isAutoRun())
		{
			gotoEmpty();
		}
		else
		{
			showScores();
		}
		bench.onFinishCallBack(scorefile);
		yield return null;
	}

	/// <summary>
	/// Applies the same frame rate and sleep reset as showScores, but loads the Empty scene
	/// synchronously.
	/// </summary>
	private void gotoEmpty()
	{
		Application.targetFrameRate = 20;
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		Application.LoadLevel("Empty");
	}
}
