/*
 * Shows a text message by moving the object into place and fading its widgets in, and hides it by
 * moving it aside and fading out. Start adds a FadeWidget, so the widgets fade out from the first
 * frame.
 */
using UnityEngine;

public class MessageControl : MonoBehaviour {
	
	public UILabel Message;
	
	private void Start(){	
		Message.text = "Message";
		gameObject.AddComponent<FadeWidget>().duration = 0.5f;
	}
	
	public void MessageInfo(string msg){
		Message.text = msg;
		Show();
	}
	
	public void Hide(){
		gameObject.transform.position = new Vector3(-600f, gameObject.transform.position.y, gameObject.transform.position.z);
		gameObject.AddComponent<FadeWidget>().duration = 0.5f;
	}
	
	public void Show(){
		gameObject.transform.position = new Vector3(0f, gameObject.transform.position.y, gameObject.transform.position.z);
		// Each call adds a new fade component, which removes itself when it finishes.
		gameObject.AddComponent<UnfadeWidget>().duration = 0.5f;
	}
}
