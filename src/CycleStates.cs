/*
 * Clicking asks listeners to cycle the current selection, if any, through its states.
 */
using UnityEngine;

public class CycleStates : MonoBehaviour
{
	void OnClick()
	{
		if (OSelection.currentSelection != null)
			Messenger<GameObject>.Broadcast("ChangeObjectState", OSelection.currentSelection);
	}
}
