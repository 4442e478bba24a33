/*
 * Shows the selected object's name followed by the hovered object's name in one label. Selection
 * and hover are kept as separate strings and the label is always rebuilt as selection + hover. A
 * hover change therefore leaves the selection text in place, and the reverse also holds.
 * ResetObjects clears both strings.
 */
using UnityEngine;

public class ObjectNameControl : MonoBehaviour {
	public UILabel objectName;
	public bool visible = false;
	
	private string selection = default(string);
	private string hover = default(string);

	private void OnEnable(){
		Messenger<GameObject>.AddListener("HighlightObject", OnObjectHighlight);
		Messenger<GameObject, GameObject>.AddListener("HighlightChange", OnHighlightChange);
		Messenger<GameObject>.AddListener("ObjectNameChange", OnObjectNameChange);
		Messenger.AddListener("ResetObjects", OnObjectsReset);
	}
	private void OnDisable(){
		Messenger<GameObject>.RemoveListener("HighlightObject", OnObjectHighlight);
		Messenger<GameObject, GameObject>.RemoveListener("HighlightChange", OnHighlightChange);
		Messenger<GameObject>.RemoveListener("ObjectNameChange", OnObjectNameChange);
		Messenger.RemoveListener("ResetObjects", OnObjectsReset);
	}
	
	private void Start(){
		// Only non-mobile builds shift the label; mobile builds keep its Inspector position.
		if(!GAME.GetBuildType().IsMobile()){
			Vector3 p = new Vector3();
			p = gameObject.transform.localPosition;
			p.x = 70;
			gameObject.transform.localPosition = p;
		}
	}

	private void OnObjectsReset(){
		selection = string.Empty;
		hover = string.Empty;
		objectName.text = string.Empty;
	}

	private void OnObjectNameChange(GameObject go){
		selection = go.name;
		objectName.text = selection + hover;
	}

	private void OnObjectHighlight(GameObject go){
		// The hover part carries NGUI color markup and a backslash separator. Selection "Femur"
		// with hover "Tibia" shows as Femur\Tibia, with the second name colored.
		hover = "[fcff00]\\"+go.name+"[-]";
		objectName.text = selection + hover;
	}
	
	private void OnHighlightChange(GameObject a, GameObject b){
		if(a!=null){
			hover = "[fcff00]\\"+a.name+"[-]";
			objectName.text = selection + hover;
		}else{
			// A null highlight clears only the hover part and leaves the selection shown.
			hover = string.Empty;
			objectName.text = selection + hover;
		}
	}
	
	private void OnShowObjectNameControl(){
	}
	
	private void OnHideObjectNameControl(){
	}
}
