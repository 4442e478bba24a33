/*
 * Shows a yes/no prompt when the GoPro message arrives by moving the prompt into place. Yes opens
 * the URL from GetProURL, and both buttons then move the prompt aside and deactivate it.
 */
using UnityEngine;

public class GoPro : MonoBehaviour {
	public GameObject YES, NO;

	private void OnEnable(){
		Messenger.AddListener("GoPro", OnGoPro);
		UIEventListener.Get(YES).onClick += OnYesClick;
		UIEventListener.Get(NO).onClick +=  OnNoClick;
	}
	
	private void OnDisable(){
		Messenger.RemoveListener("GoPro", OnGoPro);
		UIEventListener.Get(YES).onClick -= OnYesClick;
		UIEventListener.Get(NO).onClick -= OnNoClick;
	}
	
	private void OnGoPro(){
		Show ();
	}
	
	private void OnYesClick(GameObject go){
		Application.OpenURL(GAME.GetBuildType().GetProURL());
		Hide ();
	}
	
	private void OnNoClick(GameObject go){
		Hide ();
	}
	
	private void Hide(){
		Vector3 pos = new Vector3();
		pos = transform.localPosition;
		pos.x = -1000;
		transform.localPosition = pos;
		// Deactivating the object runs OnDisable, which unsubscribes from GoPro. A hidden prompt
		// therefore ignores that message until it is enabled again.
		gameObject.active = false;
	}
	
	private void Show(){
		Vector3 pos = new Vector3();
		pos = transform.localPosition;
		pos.x = 2;
		transform.localPosition = pos;
	}
	
}
