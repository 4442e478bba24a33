/*
 * Each click only broadcasts ToggleAutorotate, and no state is kept here.
 */
using UnityEngine;

public class Autorotate : MonoBehaviour 
{
	
	void OnClick()
	{
		Messenger.Broadcast("ToggleAutorotate");
	}
}
