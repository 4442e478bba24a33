/*
 * Logs the seconds since the level loaded each time this component is enabled.
 */
using UnityEngine;

public class OnEnableScript : MonoBehaviour {
	string testString = "testString";
	void OnEnable () {
		testString = Time.timeSinceLevelLoad.ToString();
		Debug.Log(testString);
	}
	void Start()
	{
	}
	// Update is called once per frame
	void Update () {
	
	}
}
