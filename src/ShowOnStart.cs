/*
 * Binds a checkbox to the ShowControlsOnStart preference, which is stored as "1" or "0". Start
 * loads the stored value into the checkbox. If no value exists, Start saves the checkbox's current
 * state as the first value. A click writes and saves the new state and broadcasts
 * ShowControlsOnStartChange, which this component and ControlsInfo both receive, so every bound
 * checkbox matches.
 */
using UnityEngine;

public class ShowOnStart : MonoBehaviour {

	void OnEnable () {
		Messenger<bool>.AddListener("ShowControlsOnStartChange", OnShowControlsOnStartChange);
	}
	void OnDisable () {
		Messenger<bool>.RemoveListener("ShowControlsOnStartChange", OnShowControlsOnStartChange);
	}
	
	
	private void Start(){
		if(PlayerPrefs.HasKey("ShowControlsOnStart")){
			// Any stored value other than "1" leaves the box unchecked.
			if(PlayerPrefs.GetString("ShowControlsOnStart") == "1"){
				gameObject.GetComponent<UICheckbox>().isChecked = true;
			}else{
				gameObject.GetComponent<UICheckbox>().isChecked = false;
			}
		}else{
			if(gameObject.GetComponent<UICheckbox>().isChecked){
				PlayerPrefs.SetString("ShowControlsOnStart", "1");
			}else{
				PlayerPrefs.SetString("ShowControlsOnStart", "0");
			}
			PlayerPrefs.Save ();
		}
	}
	
	private void OnClick () {
		// Both HasKey branches do the same work: the value is written, broadcast and then saved.
		if(PlayerPrefs.HasKey("ShowControlsOnStart")){
			if(gameObject.GetComponent<UICheckbox>().isChecked){
				PlayerPrefs.SetString("ShowControlsOnStart", "1");
				Messenger<bool>.Broadcast("ShowControlsOnStartChange", true);
			}else{
				PlayerPrefs.SetString("ShowControlsOnStart", "0");
				Messenger<bool>.Broadcast("ShowControlsOnStartChange", false);
				
			}
		}else{
			if(gameObject.GetComponent<UICheckbox>().isChecked){
				PlayerPrefs.SetString("ShowControlsOnStart", "1");
				Messenger<bool>.Broadcast("ShowControlsOnStartChange", true);
			}else{
				PlayerPrefs.SetString("ShowControlsOnStart", "0");
				Messenger<bool>.Broadcast("ShowControlsOnStartChange", false);
			}
		}
		
		PlayerPrefs.Save ();
	}
	private void OnShowControlsOnStartChange(bool b){
		gameObject.GetComponent<UICheckbox>().isChecked = b;
	}
}
