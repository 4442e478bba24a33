/*
 * Broadcasts ResetCamera and then ResetObjects; ResetObjects also retracts the tab panel and
 * resets the hide tool's icon.
 */
using UnityEngine;

public class ResetCameraButton : MonoBehaviour 
{
	
	void OnClick()
	{
		Messenger.Broadcast("ResetCamera");
		Messenger.Broadcast("ResetObjects");
	}
}
