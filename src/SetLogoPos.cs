/*
 * Moves ImageLogo relative to its anchor; on a 1080x1920 screen the offset is (480, -900).
 */
using UnityEngine;
using UnityEngine.UI;

public class SetLogoPos : MonoBehaviour
{
	private void Start()
	{
		int width = Screen.width;
		int height = Screen.height;
		Image logo = GameObject.Find("ImageLogo").GetComponent<Image>();
		logo.rectTransform.anchoredPosition = new Vector2(width / 2 - 60, 60 - height / 2);
	}
}
