using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Debug camera toggled with C. It swaps with the MainCamera-tagged object, whose parent is
/// deactivated while flying.
/// </summary>
[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(Camera))]
[RequireComponent(typeof(AudioListener))]
public class FlyingCam : MonoBehaviour
{
	public Vector2 mouseSensitivity = new Vector2(15, 15);
	public float minimumX = -360F;
	public float maximumX = 360F;
	/// <summary>
	/// Pitch limits in degrees. rotationY is clamped to these each frame.
	/// </summary>
	public float minimumY = -60F;
	public float maximumY = 60F;	
	public float flyingSpeed = 0.5F;

	private bool isFlying = false;
	private GameObject fpsCam;
	private CharacterController ctrl;
	/// <summary>
	/// Pitch is kept here because localEulerAngles reports 0 to 360, which cannot be clamped
	/// against -60..60.
	/// </summary>
	private float rotationY = 0F;
	
	//SmoothMouse variables
	private int maxBufferLength = 10;
	/// <summary>
	/// Newest mouse sample is at the end, and at most maxBufferLength samples are kept.
	/// </summary>
	private List<Vector2> inputBuffer = new List<Vector2>();
	private float sampleWeight = .5f;
	
	void Start ()
	{
		//turn off audio listener for flying camera component
		GetComponent<AudioListener>().enabled = false;
		//give the flying camera a name
		gameObject.name = "_Flying Cam";
		//grab the characterController
		ctrl = GetComponent<CharacterController>();
		//find the Main Camera
		fpsCam = GameObject.FindGameObjectWithTag("MainCamera");
		//if it's there, set the flying camera's position to the fpsCam's position
		if (fpsCam != null) {
			print("found fps cam");
			transform.position = fpsCam.transform.position;
			transform.rotation = fpsCam.transform.rotation;
		} else // if it's not, print a message
		print("cannot find fps cam");
	}
	
	/// <summary>
	/// Mouse look runs every frame, even when not flying.
	/// </summary>
	void Update ()
	{
		//if the c key is pressed...
		if (Input.GetKeyDown(KeyCode.C) && fpsCam != null) {
			//if flyingMode refers to the boolean, toggle off flyingCam, and turn on fpsWalkerCam
			if (isFlying) {
				//turn off this camera
				GetComponent<Camera>().enabled = false;
				//turn off audio listener for this camera
				GetComponent<AudioListener>().enabled = false;
				//find audio listener for FPSCam
				AudioListener fpsAudioListener = fpsCam.GetComponent<AudioListener>();
				if (fpsAudioListener != null)
					fpsAudioListener.enabled = true;
				//turn on fwsWalker & Camera
				fpsCam.transform.parent.gameObject.SetActive(true);
			} // if not, set flyingCam position & orientation equal to FPSCam, toggle on flyingCam and turn off fpsWalkerCam
			else
			{
				//position matches MainCam
				transform.position = fpsCam.transform.position;
				//create a raycast from the fpsCam in the same direction it's looking
				Ray ray = new Ray(fpsCam.transform.position, fpsCam.transform.rotation * Vector3.forward);
				//rotate the flyingCam child to look at a point 100 units away along the raycast
				transform.LookAt(ray.GetPoint(100));
				//turn on this camera
				GetComponent<Camera>().enabled = true;
				//turn on audio listener for this camera
				GetComponent<AudioListener>().enabled = true;
				//find audio listener for FPSCam
				AudioListener fpsAudioListener = fpsCam.GetComponent<AudioListener>();
				if (fpsAudioListener != null)
					fpsAudioListener.enabled = false;
				//turn off fwsWalkerCam & fpsCam
				fpsCam.transform.parent.gameObject.SetActive(false);
			}
			//toggle flyingCam and fpsWalkerCam
			isFlying = !isFlying;
		}
		//if flyingCam is active
		if (isFlying) {
			//if the key "w" is pressed...
			if (Input.GetKey(KeyCode.W)) {
				//apply moveDirection from CharacterController and move forward by flyingSpeed
				ctrl.Move(transform.rotation * Vector3.forward * flyingSpeed);
			}
			//same for the other transform axes
			if (Input.GetKey(KeyCode.S)) {
				// flyingSpeed is a distance per frame (0.5 units by default), so the speed follows
				// the frame rate.
				ctrl.Move(transform.rotation * Vector3.back * flyingSpeed);
			}
			if (Input.GetKey(KeyCode.A)) {
				ctrl.Move(transform.rotation * Vector3.left * flyingSpeed);
			}
			if (Input.GetKey(KeyCode.D)) {
				ctrl.Move(transform.rotation * Vector3.right * flyingSpeed);
			}
		}
		//keep track of smooth mouse input
		Vector2 smoothedInput = GetSmoothedInput();
		//store changes in rotationX
		float rotationX = transform.localEulerAngles.y + smoothedInput.x;
		//update rotationY according to vertical changes in mouse sensetivity
		rotationY += smoothedInput.y;
		//clamp rotationY according to designated maximums and minimums
		rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
		//implement rotationX and rotationY
		transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
	}
	
	//smooth mouse control - find links in comments
	//http://www.unifycommunity.com/wiki/index.php?title=MouseLookSmoothMouseLook
	//http://www.unifycommunity.com/wiki/index.php?title=SmoothMouseLook
	private Vector2 GetSmoothedInput()
	{
		Vector2 directInput;
		directInput.x = Input.GetAxisRaw("Mouse X");
		directInput.y = Input.GetAxisRaw("Mouse Y");
		inputBuffer.Add(directInput);
		// Drop the oldest samples so that only the latest 10 remain.
		while (inputBuffer.Count > maxBufferLength)
			inputBuffer.RemoveAt(0);
		
		directInput = Vector2.zero;
		float weightValue = 1f;
		
		// The newest sample has weight 1, and each older one half of the one before: 1, 0.5, 0.25
		// ... about 0.002 for the tenth.
		for (int i = inputBuffer.Count - 1; i >= 0; i--) {
			directInput += inputBuffer[i] * weightValue;
			weightValue *= sampleWeight;
		}
		
		// Dividing by the count rather than by the weight sum scales the output down. Ten equal
		// samples of 1 sum to about 2, giving 0.2, while a lone first sample gives 1.
		directInput /= inputBuffer.Count;

		// At sensitivity 15, that 0.2 becomes 3 degrees per frame.
		directInput.x *= mouseSensitivity.x;
		directInput.y *= mouseSensitivity.y;
		//output smooth input
		return directInput;
		
	}
}
