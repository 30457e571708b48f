/*
 * Plays a startled animation half a second after TransitionToStartled is called, by setting the
 * StartledBOT flag, which then stays set.
 */
using UnityEngine;
using System.Collections;

public class BotLook : MonoBehaviour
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
		animator.SetBool("StartledBOT", true);
	}
	
	protected Animator animator;
}
