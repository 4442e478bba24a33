/*
 * Drives the search text field. It broadcasts SearchQuery on submit and, on non-mobile platforms,
 * also while the user types. It resets the field to its placeholder when objects are reset or
 * renamed. Init must run before any handler, because it fetches the UIInput that every handler
 * uses.
 */
using UnityEngine;

public class HierarchySearch : MonoBehaviour {
	
	private UIInput input;
	private string empty = string.Empty;
	
	private void OnEnable(){
		Messenger<GameObject>.AddListener("LateObjectNameChange", OnObjectNameChange);
		Messenger.AddListener("ResetObjects", OnResetObjects);
	}
	
	private void OnDisable(){
		Messenger<GameObject>.RemoveListener("LateObjectNameChange", OnObjectNameChange);
		Messenger.RemoveListener("ResetObjects", OnResetObjects);
	}
	
	private void OnResetObjects(){
		input.text = "Search...";
	}

	private void OnObjectNameChange(GameObject go){
		input.text = "Search...";
	}
	
	public void Init(string query){
		input = gameObject.GetComponent<UIInput>();
		if(query == "Search..."){
			input.text = "Search...";
		}else{
			input.text = query;
		}
	}
	
	private void OnClick(){
		Debug.Log ("SEARCH CLICKED");
		// Clears the placeholder so that typing starts in an empty field.
		input.text = empty;
	}
	
	private void OnSubmit(string inputString){
		Messenger<string>.Broadcast("SearchQuery", input.text);
	}
	
	private void OnInputChanged(){
		if(Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android){
			// On desktop, searching starts once the text has at least 3 characters, so typing
			// "ske" runs a query. iOS and Android wait for submit.
			if(input.text.Length >= 3) Messenger<string>.Broadcast("SearchQuery", input.text);
		}
	}

	public void SetFocus(){
		if(Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android){
			// Focus is not forced on iOS or Android.
			input.selected = true;
		}
	}
}
