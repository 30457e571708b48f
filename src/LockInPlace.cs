using UnityEngine;

public class LockInPlace: MonoBehaviour
{
	public Transform anchorPoint;

	// Update is called once per frame
	void Update ()
	{
		// Copies position only, not rotation. With no anchor the object stays where it is.
		if (anchorPoint != null) {
			transform.position = anchorPoint.position;
		}
	}
}
