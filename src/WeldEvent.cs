/*
 * On any trigger entry, starts this object's particles and enables the Light on the child named
 * weldLight.
 */
using UnityEngine;

public class WeldEvent : MonoBehaviour
{
	public AudioClip[] weldSound;
	
	private bool playingWeldSound = false;
	
	void OnTriggerEnter()
	{
		playingWeldSound = true;

		GetComponent<ParticleSystem>().Play();
		Light lt = transform.Find("weldLight").GetComponent<Light>();
		lt.enabled = true;
	}
}
