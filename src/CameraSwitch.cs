/*
 * Switches to otherCamera while the screen is touched or the left mouse button is held, and back
 * to pathCamera once no touch has occurred for touchTimeout seconds. Update tracks the touch state
 * across frames, and each switch method disables one camera along with its AudioListener and
 * CenterSkydome, then enables the other set.
 */
using UnityEngine;

public class CameraSwitch : MonoBehaviour
{
	public float touchTimeout = 5.0f;
	public Camera pathCamera, otherCamera;
	
	bool beenTouched = false;
	float touchTime = 0;
	/// <summary>
	/// Marks that touchTime already holds the last touch time, so it is not reset on every
	/// untouched frame while the timeout counts down.
	/// </summary>
	bool timeSet = false;

	// Update is called once per frame
	void Update () 
	{
		bool bWasTouched = (Input.touchCount > 0) || Input.GetMouseButton(0);
		if ( bWasTouched ) {
			touchTime = Time.time;
		}
		if ( bWasTouched && !beenTouched ) {
			timeSet = false;
			beenTouched = true;
			SwitchToOtherCamera();
		}
		else if ( !bWasTouched && beenTouched ) {
			if ( !timeSet ) {
				touchTime = Time.time;
				timeSet = true;
			}
			// Example: with touchTimeout 5 and the last touch at 10 s, the path camera returns on
			// the first frame after 15 s.
			if ( touchTime + touchTimeout < Time.time ) {
				beenTouched = false;
				SwitchToPathCamera();
			}
		}
	}
	
	public void SwitchToPathCamera()
	{
		// Disabling the outgoing listener before enabling the incoming one keeps only one of the
		// two enabled at a time.
		otherCamera.enabled = false;
		AudioListener otherAudioListener;
		otherAudioListener = otherCamera.GetComponent<AudioListener>();
		if (otherAudioListener != null)
			otherAudioListener.enabled = false;
		
		CenterSkydome otherCenterSkydome;
		otherCenterSkydome = otherCamera.GetComponent<CenterSkydome>();
		if (otherCenterSkydome != null)
			otherCenterSkydome.enabled = false;
		
		AudioListener audioListener;
		audioListener = pathCamera.GetComponent<AudioListener>();
		if (audioListener != null)
			audioListener.enabled = true;
		
		CenterSkydome centerSkydome;
		centerSkydome = pathCamera.GetComponent<CenterSkydome>();
		if (centerSkydome != null)
			centerSkydome.enabled = true;
		
		pathCamera.enabled = true;
	}
		
	void SwitchToOtherCamera()
	{
		pathCamera.enabled = false;
		AudioListener pathAudioListener;
		pathAudioListener = pathCamera.GetComponent<AudioListener>();
		if (pathAudioListener != null)
			pathAudioListener.enabled = false;
		
		CenterSkydome pathCenterSkydome;
		pathCenterSkydome = pathCamera.GetComponent<CenterSkydome>();
		if (pathCenterSkydome != null)
			pathCenterSkydome.enabled = false;
		
		AudioListener otherAudioListener;
		otherAudioListener = otherCamera.GetComponent<AudioListener>();
		if (otherAudioListener != null)
			otherAudioListener.enabled = true;
		
		CenterSkydome otherCenterSkydome;
		otherCenterSkydome = otherCamera.GetComponent<CenterSkydome>();
		if (otherCenterSkydome != null)
			otherCenterSkydome.enabled = true;
		
		otherCamera.enabled = true;
	}
	
}
