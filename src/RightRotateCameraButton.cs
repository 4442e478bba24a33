/*
 * Each click only broadcasts RightRotateCamera, and no state is kept here.
 */
using UnityEngine;

public class RightRotateCameraButton : MonoBehaviour 
{
	
	void OnClick()
	{
		Messenger.Broadcast("RightRotateCamera");
	}
}
