/*
 * Turns emission on for child particle systems whose squared distance to the main camera is under
 * mParticleActiveDistanceSqrd (100 means 10 units) and off for farther ones. It checks at most 30
 * systems per frame in rotating batches, and disables itself when there are no child systems.
 */
using UnityEngine;

public class ParticleSystemManager : MonoBehaviour
{
	private ParticleSystem[] mParticleSystems;
	private int mUpdateParticlesPerFrameMax = 30;
	private int mUpdateParticlesFramesTotal;
	private int mFramesCount;
	public float mParticleActiveDistanceSqrd = 100.0f; 

	void Awake ()
	{
		mParticleSystems = GetComponentsInChildren<ParticleSystem> ();
		if (mParticleSystems == null || mParticleSystems.Length == 0) {
			enabled = false;
			return;
		}
		// Sets the number of frames per full pass. Example: 65 systems give 65/30+1 = 3 batches,
		// of 30, 30 and 5.
		mUpdateParticlesFramesTotal = mParticleSystems.Length > mUpdateParticlesPerFrameMax ? mParticleSystems.Length / mUpdateParticlesPerFrameMax + 1 : 1;
	}

	void Update ()
	{
		mFramesCount++;
		int current = (mFramesCount - 1) * mUpdateParticlesPerFrameMax;
		int next = mFramesCount * mUpdateParticlesPerFrameMax;
		next = next > mParticleSystems.Length ? mParticleSystems.Length : next;
		for (int i = current; i < next; i++) {
			float len = (mParticleSystems [i].transform.position - Camera.main.transform.position).sqrMagnitude;
			if (len < mParticleActiveDistanceSqrd) {
				if (mParticleSystems [i].enableEmission == false) {
					mParticleSystems [i].enableEmission = true;
				}
			} else {
				if (mParticleSystems [i].enableEmission == true) {
					mParticleSystems [i].enableEmission = false;
				}
			}
		}
		// After the last batch the counter resets, so the next frame starts again at index 0.
		mFramesCount = mFramesCount == mUpdateParticlesFramesTotal ? 0 : mFramesCount;
	}
}
