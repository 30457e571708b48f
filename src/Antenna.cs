using UnityEngine;

public class Antenna: MonoBehaviour
{
	// Update is called once per frame
	void Update ()
	{		
		// Turns one full revolution per second about local Y, whatever the frame rate.
		transform.Rotate(0, (360f * Time.deltaTime), 0);
	}
}
