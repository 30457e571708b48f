using UnityEngine;
using System.Collections;

public class SoundResponse : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// When several materials have _EmissionColor the last one is used. Update needs at least
		// one.
		foreach (Material mat in GetComponent<Renderer>().materials) {
			if (mat.HasProperty("_EmissionColor")) {
				emissiveMat = mat;
			}
		}
		StartCoroutine(FadeInEmissive());
	}

	/** This gets called by SoundEvent. It determines a delay based on how far the object is from the sound event
	 *		and then invokes a coroutine to handle the reaction after the delay.
	 */
	public void SoundEvent(Vector3 srcPos)
	{
		float m = (srcPos - transform.position).magnitude;
		// The delay is 5 ms per unit, so an object 100 units away reacts 0.5 s later.
		float maxTime = m * 0.005f;

		StartCoroutine(DelayedReaction(maxTime));
	}

	IEnumerator DelayedReaction(float delay)
	{
		yield return new WaitForSeconds(delay);
		StartCoroutine(SpikeAndFadeOutEmissive());
	}

	/** These are for debugging. */
	public void DoneWithFadeIn()
	{
	}

	public void DoneWithSpike()
	{
	}

	IEnumerator FadeInEmissive()
	{
		fromEmissive = toEmissive = 0;// for first 4 seconds... all objects, at 0.
		timeDur = 4f;
		startTime = Time.time;
		yield return new WaitForSeconds(timeDur);

		// for the next 8 seconds, they all will gradually move from 0 to 50
		fromEmissive = 0;
		toEmissive = 50;
		timeDur = 8f;
		startTime = Time.time;
		yield return new WaitForSeconds(timeDur);

		// after that, they all will be at 50.
		fromEmissive = toEmissive = 50;
		timeDur = 0;
	}

	/** Lerp the emissive light for this object up and then back down. If it was on fire before, return it to that state */
	IEnumerator SpikeAndFadeOutEmissive()
	{
		fromEmissive = 50;
		toEmissive = 100;
		// The rise and the fall each take 1/12 s and the fade takes 10/12 s: one second in all.
		timeDur = 1.0f / 12.0f;
		startTime = Time.time;
		yield return new WaitForSeconds(timeDur);
	
		fromEmissive = 100;
		toEmissive = 10; //  10 instead of 0 will be as if it's on fire again!
		timeDur = 1.0f / 12.0f;
		startTime = Time.time;
		yield return new WaitForSeconds(timeDur);

		fromEmissive = 50;
		toEmissive = 0;
		timeDur = 10.0f / 12.0f;
		startTime = Time.time;
		yield return new WaitForSeconds(timeDur);
		
		fromEmissive = toEmissive = 0;
		
		
		// Start another fade in...
		StartCoroutine(FadeInEmissive());

	}
	

	
	// Update is called once per frame
	void Update ()
	{
		// A timeDur of 0 holds emissive at its last value.
		if ( timeDur > 0 )
			emissive = Mathf.Lerp(fromEmissive, toEmissive, (Time.time - startTime) / timeDur);
		
		if (emissive != lastEmissive) {
			lastEmissive = emissive;

			float f ;
			// Brightness is emissive over the current target, times 1.5. For example, 25 of 50
			// gives 0.75, and a target of 0 gives black.
			if ( toEmissive != 0 )
				f = (emissive / toEmissive) * 1.5f;
			else
				f = 0;
			emissiveMat.SetColor("_EmissionColor", new Color(f, f, f));
		}
	}
	
	public float emissive = 0;
	private Material emissiveMat;
	private float lastEmissive;

	private float fromEmissive;
	private float toEmissive;
	private float timeDur;
	private float startTime;

}
