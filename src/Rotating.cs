/*
 * Spins the attached RectTransform clockwise at 240 degrees per second, independent of frame rate.
 */
using UnityEngine;

public class Rotating : MonoBehaviour
{
	private RectTransform rt;

	private void Start()
	{
		rt = GetComponent<RectTransform>();
	}

	private void Update()
	{
		if (rt != null)
		{
			rt.Rotate(0f, 0f, -Time.deltaTime * 240f);
		}
	}
}
