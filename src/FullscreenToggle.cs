/*
 * Toggles fullscreen from a click or an "ExitFullScreen" message, then broadcasts
 * "ReAdjustClipping" so panels resize. Entering fullscreen uses the last resolution that
 * Screen.resolutions reported at Start. Leaving only clears Screen.fullScreen and keeps the
 * current size.
 */
using UnityEngine;
using System.Collections;

public class FullscreenToggle : MonoBehaviour {
	public bool fullscreen;
	public GameObject fullscreenButton;
	public Resolution[] resolutions;
	public GameObject ExitFullscreenButton;
	// Use this for initialization
	void Start () {
		
		
		resolutions = Screen.resolutions;
		foreach(Resolution r in resolutions)
		{
			Debug.Log(r.width+"x"+r.height);
		}
		
	}
	void OnEnable()
	{
		Messenger.AddListener("ExitFullScreen",OnFullScreenExit);
	}
	void OnDisable()
	{
		Messenger.RemoveListener("ExitFullScreen",OnFullScreenExit);
	}
	void OnClick () {
		HandleFullscreen();
	}
	void HandleFullscreen()
	{
		if(!fullscreen)
		{
			fullscreen = !fullscreen;
			// When the resolution list is empty, the current screen size is used instead, so the
			// call only changes the mode.
			Resolution r = resolutions.Length > 0 ? resolutions[resolutions.Length - 1] : new Resolution { width = Screen.width, height = Screen.height };
			Screen.SetResolution(r.width,r.height,fullscreen);
		}
		else
		{
			fullscreen = !fullscreen;
			Screen.fullScreen = fullscreen;
		}
		Messenger.Broadcast("ReAdjustClipping");
		Debug.Log("fullscreen: "+fullscreen.ToString());
		
	}
	void Update()
	{
	}
	void OnFullScreenExit()
	{
		HandleFullscreen();
	}
	IEnumerator Wait()
    {
        yield return new WaitForSeconds(3);
        Debug.Log("WaitDONE");
        Messenger.Broadcast("ReAdjustClipping");
    }
}
