/*
 * On click, broadcasts LoadSystem with Skeletal System, so whatever listens for that message
 * receives the system name.
 */
using UnityEngine;

public class load1 : MonoBehaviour {
	void OnClick()
	{
		Messenger<string>.Broadcast("LoadSystem","Skeletal System");
	}
}
