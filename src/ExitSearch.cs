/*
 * A click resets the sibling search input to its placeholder text and broadcasts ExitSearch.
 */
using UnityEngine;

public class ExitSearch : MonoBehaviour {
	
	private void OnClick(){
		transform.parent.GetComponentInChildren<UIInput>().text="Search...";
		Messenger.Broadcast("ExitSearch");
	}
}
