/*
 * Makes a Light flicker by easing its range each frame toward a random value between 0.25 and 1.5
 * times its starting range.
 */
using UnityEngine;

public class FireLightController : MonoBehaviour
{
	private Vector3 mStartPosition;
	private float mStartRange;
	
	private Light mLight;

	void Awake()
	{
		mLight = GetComponent<Light>();
		
		if (!mLight)
		{
			Debug.LogError("Light component not found!");
			enabled = false;
			return;
		}
		
		mStartPosition = transform.localPosition;
		mStartRange = mLight.range;
	}

	void Update()
	{
		mLight.range = Mathf.Lerp(mLight.range, Random.Range(mStartRange * 0.25f, mStartRange * 1.5f), Time.deltaTime * 4f);
	}
}
