/*
 * Re-lays out the assigned grid each time this object is enabled, so its children are positioned
 * again.
 */
using UnityEngine;

public class RefreshGrid : MonoBehaviour {
	public UIGrid grid;
	
	private void OnEnable(){
		grid.Reposition();
	}
}
