/*
 * Idles at 3 frames per second and loads the "Start" scene when the app resumes.
 */
using UnityEngine;

public class OnLoadEmpty : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 3;
	}
	
	void OnApplicationPause(bool pauseStatus){
		if(!pauseStatus){	
			Application.LoadLevelAsync("Start");
		}
	}
}
