/*
 * A click broadcasts ToggleRegionMode for listening components to handle.
 */
using UnityEngine;

public class RegionModeControl : MonoBehaviour {
	
	private void OnClick(){
		Messenger.Broadcast("ToggleRegionMode");
	}
}
