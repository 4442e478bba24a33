/*
 * On click, broadcasts ResetObjects and then ResetCamera, in that order.
 */
using UnityEngine;

public class ExitDataViewsButton : MonoBehaviour {
	
	void OnClick()
	{
		Messenger.Broadcast ("ResetObjects");
		Messenger.Broadcast ("ResetCamera");
	}
}
