/*
 * Every 15 to 25 seconds by default, triggers the SoundEvent on one randomly chosen child,
 * provided MaroonedMain reports audio on; each child needs a SoundEvent component.
 */
using UnityEngine;
using System.Collections;

public class HiddenSoundMgr : MonoBehaviour
{
	public float randMin = 15;
	public float randMax = 25;
	
	// Use this for initialization
	void Start ()
	{
		StartCoroutine("RandomSounds");
	}

    IEnumerator RandomSounds() 
	{
		while (true) {
			float t = UnityEngine.Random.Range(randMin, randMax);
			yield return new WaitForSeconds(t);
		
			int rand = UnityEngine.Random.Range(0, transform.childCount);
			if(MaroonedMain.Instance.m_AudioOn)
				transform.GetChild(rand).GetComponent<SoundEvent>().MakeSoundEvent();
		}
	}
}
