/*
 * Shows an average frame rate in the attached Text every half second, from per-frame rates scaled
 * by Time.timeScale over the frames since the last refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSScript : MonoBehaviour
{
	double updateInterval = 0.5;
	private double accum;
	private int frames;
	private double timeleft;
	
	
	void Start ()
	{
		timeleft = updateInterval;
	}
    
	void Update ()
	{
		timeleft -= Time.deltaTime;
		accum += Time.timeScale / Time.deltaTime;
		++frames;
		if (timeleft <= 0f) {
			string fpsInfo = "FPS: " + (accum / frames).ToString ("f2");
			GetComponent<Text> ().text = fpsInfo;
			timeleft = updateInterval;
			accum = 0f;
			frames = 0;
		}
	}
}
