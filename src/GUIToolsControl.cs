/*
 * Toggles a tools panel from a button. Opening activates the panel and plays ToolsOut on its
 * parent. Closing plays ToolsIn and deactivates the panel once that animation ends. The button
 * icon sprite swaps to match each state.
 */
using UnityEngine;
using System.Collections;



public class GUIToolsControl : MonoBehaviour {
	public GameObject toggleButton;
	public UISprite iconSprite;
	public UIAtlas atlas;
	public UIPanel panel;
	public GameObject toolsPanel;
	public GameObject objectNameLabel;
	public GameObject objectHoverNameLabel;
	
	private bool toggle = false;
	private void OnEnable(){
		UIEventListener.Get(toggleButton).onClick += ToggleMenu;
	}
	private void OnDisable(){
		UIEventListener.Get(toggleButton).onClick -= ToggleMenu;
	}
	
	private IEnumerator WaitForPositionReset(float s){
		yield return new WaitForSeconds(s);
	}

	private void ToggleMenu(GameObject go){
		if(toggle){
			Debug.Log ("TOGGLE!");
			toolsPanel.transform.parent.animation.Play("ToolsIn");
			StartCoroutine(Hide());
			iconSprite.spriteName = "test_slideout";
		}else{
			// Stops a pending Hide coroutine, so a close that is still animating can't deactivate
			// the panel that has just reopened.
			StopAllCoroutines();
			NGUITools.SetActive(toolsPanel, true);
            toolsPanel.transform.parent.animation.Play("ToolsOut");
			iconSprite.spriteName = "test_slidein";
		}
		toggle=!toggle;
	}
	
	
	private IEnumerator Hide(){
		while (toolsPanel.transform.parent.animation.isPlaying) yield return null;
		Debug.Log ("HIDE!  playing?: "+toolsPanel.transform.parent.animation.isPlaying);
		NGUITools.SetActive(toolsPanel, false);
	}
	
	
}
