/*
 * On click, broadcasts LoadSystem with Muscular System, so whatever listens for that message
 * receives the system name.
 */
using UnityEngine;

public class load : MonoBehaviour {
	void OnClick()
	{
		Messenger<string>.Broadcast("LoadSystem","Muscular System");
	}
}
