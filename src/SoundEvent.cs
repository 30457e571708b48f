/*
 * Plays this object's sound and notifies every SoundResponse in the scene of its position.
 */
using UnityEngine;

public class SoundEvent : MonoBehaviour
{
	public void MakeSoundEvent()
	{
		GetComponent<AudioSource>().Play();
		
		Vector3 srcPos = transform.position;
		
		SoundResponse[] responses = FindObjectsOfType(typeof(SoundResponse)) as SoundResponse[];
		foreach (SoundResponse r in responses)
			r.SoundEvent(srcPos);
	}
}
