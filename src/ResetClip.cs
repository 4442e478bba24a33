/*
 * Clicking logs a message and broadcasts a request for listeners to readjust clipping.
 */
using UnityEngine;

public class ResetClip : MonoBehaviour
{
	void OnClick()
	{
		Debug.Log("About to resetClip");
		Messenger.Broadcast("ReAdjustClipping");
	}
}
