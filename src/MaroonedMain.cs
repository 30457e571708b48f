/*
 * Holds global audio and exit state. Other scripts reach it through Instance, which finds the
 * object named MaroonedMain once, caches its component, and returns null if no such object exists.
 */
using UnityEngine;

public class MaroonedMain : MonoBehaviour {

    private static MaroonedMain main = null;

	public bool m_AudioOn = false;
    private AudioSource[] m_AllAudioSources;

	public bool m_RequestExit;
	public void RequestExit ()
	{
		m_RequestExit = true;
	}
	void Awake ()
	{
		m_RequestExit = false;
	}
	void Update ()
	{
		// Quitting is deferred to Update, so RequestExit can be called from anywhere and the exit
		// happens on the next frame.
		if(m_RequestExit)
			Quit();
	}
	
	public static MaroonedMain Instance {
        get 
		{
            if (main == null) {
                GameObject g = GameObject.Find("MaroonedMain");               
                if (g != null) {
                    main = g.GetComponent<MaroonedMain>();        
                }                
            }
            return main;
        }
    }
	
	public void AudioControl(bool bAudio)
	{
		m_AllAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		m_AudioOn = bAudio;
		foreach (AudioSource a in m_AllAudioSources)
		{
		    if(bAudio)
			    a.Play();
		    else
			 	a.Stop();
		}				
		
	}

    public void Quit() 
	{    						
        Application.Quit();
	}
} // class MaroonedMain
