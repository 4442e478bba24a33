/*
 * Activates the region note on mobile builds only; other builds leave it as the scene has it.
 */
using UnityEngine;

public class RegionNoteControl : MonoBehaviour {
	
	public GameObject RegionNote;
	
	private void Start(){
		if(GAME.GetBuildType().IsMobile()) NGUITools.SetActive(RegionNote, true);
	}
}
