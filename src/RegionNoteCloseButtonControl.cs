/*
 * A click destroys the assigned region note object for the rest of the scene.
 */
using UnityEngine;

public class RegionNoteCloseButtonControl : MonoBehaviour {
	public GameObject RegionControlNoteGO;
	
	private void OnClick(){
		Destroy (RegionControlNoteGO);
	}
}
