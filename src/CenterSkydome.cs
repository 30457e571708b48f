using UnityEngine;

public class CenterSkydome: MonoBehaviour
{
	public Transform skyDome;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Keeps the sky dome centred on this camera, so moving the camera never brings it closer.
		skyDome.position = this.transform.position;
	}
}	
