/*
 * Shows a loading screen while the "Benchmark" scene loads in the background. Every 0.1 s it
 * updates the TextLoading label with a percentage that rises by one per tick and jumps ahead
 * whenever the real progress is higher.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LoadingBenchmark : MonoBehaviour {

	private string graphicsVersion;

	void Awake () {
		Application.targetFrameRate = 20;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	void Start () {
		StartCoroutine(loadScene());
	}
	
	IEnumerator loadScene(){
		yield return new WaitForSeconds (0.1f);
		AsyncOperation async = Application.LoadLevelAsync("Benchmark");
		int displayProgress = 0;
		int toProgress = 0;
		GameObject load = GameObject.Find ("TextLoading");
		while(!async.isDone){
			toProgress = (int)(async.progress * 100);
			// The count stops rising on its own at 98, so only real progress can take the label to
			// 99 or 100.
			if(displayProgress < 98){
				displayProgress++;
			}
			if(toProgress > displayProgress){
				displayProgress = toProgress;
			}
			load.GetComponent<Text>().text = "Loading " + displayProgress.ToString() + "%";
			yield return new WaitForSeconds(0.1f);
		}
		yield return async;
	}
}
