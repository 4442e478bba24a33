/*
 * Holds a reference atlas, a font and two resolution cut-offs; in the editor, Awake returns early
 * while disableInEditor is true.
 */
using UnityEngine;

public class ResolutionSwitchController : MonoBehaviour {
	
	public UIAtlas ReferenceAtlas;
	public UIFont ReferenceFont;
	
	public bool disableInEditor = true;
	
	public int HDResolutionCutOff = 960;
	
	public int SHDResolutionCutOff = 2048;

	// Use this for initialization
	void Awake () {
		if(disableInEditor && Application.isEditor)
		{
			return;
		}
		int _currentScreenHeight = Screen.height;
		int _currentScreenWidth = Screen.width;
	}
	

}
