/*
 * Each click only broadcasts LeftRotateCamera, and no state is kept here.
 */
using UnityEngine;

public class LeftRotateCameraButton : MonoBehaviour 
{
	
	void OnClick()
	{
		Messenger.Broadcast("LeftRotateCamera");
	}
}
