using UnityEngine;

public class OnLoadScript : MonoBehaviour {
	
	void Awake () {
		// A very low frame rate keeps this otherwise idle scene cheap.
		Application.targetFrameRate = 2;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
