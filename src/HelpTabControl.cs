/*
 * Logs a message each time the Help tab object is enabled or disabled.
 */
using UnityEngine;

public class HelpTabControl : MonoBehaviour 
{
	void OnEnable ()
	{ 
			Debug.Log ("Help Tab Activated and Enabled!");
	}
	
	void OnDisable() 
	{
			Debug.Log ("Help Tab Deactivated and Disabled!");
	}
	
	void Start () {
	}
}
