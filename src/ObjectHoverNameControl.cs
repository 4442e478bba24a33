/*
 * Shows the hovered object's name in a label. HighlightObject sets the name directly.
 * HighlightChange sets the new object's name, or clears the label when there is none.
 */
using UnityEngine;

public class ObjectHoverNameControl : MonoBehaviour {
	public UILabel label;

	private void OnEnable(){
		Messenger<GameObject>.AddListener("HighlightObject", OnObjectHighlight);
		Messenger<GameObject, GameObject>.AddListener("HighlightChange", OnHighlightChange);
	}
	private void OnDisable(){
		Messenger<GameObject>.RemoveListener("HighlightObject", OnObjectHighlight);
		Messenger<GameObject, GameObject>.RemoveListener("HighlightChange", OnHighlightChange);
	}

	private void OnObjectHighlight(GameObject go){
		Debug.Log ("hovered: "+go.name);
		label.text = go.name;
	}
	
	private void OnHighlightChange(GameObject a, GameObject b){
		if(a!=null){
			label.text = a.name;
		}else{

			label.text = string.Empty;
		}
	}
}
