/*
 * Fades the attached sprite in and then out when it receives OnChangeAlpha. While the sprite
 * brightens, it turns off the FlareLayer on the "_Camera_forPath" object, and it turns that layer
 * back on before the fade-out.
 */
using UnityEngine;
using System.Collections;

#pragma warning disable 0414

public class ChangeAlpha : MonoBehaviour
{

	void Start ()
	{
	
	}
    
	void OnChangeAlpha ()
	{
		StartCoroutine (doChangeAlpha ());
	}
    
	IEnumerator doChangeAlpha ()
	{
		SpriteRenderer spRender = GetComponent<SpriteRenderer> ();
		if (spRender == null) {
			yield break;
		}
		FlareLayer flareLayer = null;
		try {
			var cameraflared = GameObject.Find ("_Camera_forPath");
			if (cameraflared != null) {
				flareLayer = cameraflared.GetComponent<FlareLayer> ();
			}
		} catch {
		}
		Color color = spRender.color; 
		if (flareLayer != null) {
			flareLayer.enabled = false;
		}
		spRender.enabled = true;
		// Ten steps of 0.1 add 1.0 to the sprite's starting alpha over about 0.3 s. The fade-out
		// removes the same 1.0, so alpha ends where it began.
		for (int i = 0; i < 10; i++) {
			color.a += 0.1f;
			spRender.color = color;
			yield return new WaitForSeconds (0.03f);
		}
		yield return new WaitForSeconds (0.3f);
		if (flareLayer != null) {
			flareLayer.enabled = true;
		}
		for (int i = 0; i < 10; i++) {
			color.a -= 0.1f;
			spRender.color = color;
			yield return new WaitForSeconds (0.03f);
		}
		// The renderer is hidden after the fade-out. The next run re-enables it before fading in.
		spRender.enabled = false;
	}

    
}
