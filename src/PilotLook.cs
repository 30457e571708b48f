/*
 * Half a second after TransitionToStartled, sets the Startled animator flag for a single frame and
 * then clears it, so the animation fires once.
 */
using UnityEngine;
using System.Collections;

public class PilotLook : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
	    animator = GetComponent<Animator>();
	}
	
	public void TransitionToStartled()
	{
		StartCoroutine(HandleStartle());
	}
	
	IEnumerator HandleStartle()
	{
		yield return new WaitForSeconds(0.5f);
		animator.SetBool("Startled", true);
		yield return new WaitForEndOfFrame();
		animator.SetBool("Startled", false);
	}
	protected Animator animator;
}
