/*
 * Broadcasts SetAssistedZoom with the checkbox's current state each time it raises OnActivate;
 * both branches send that same value.
 */
using UnityEngine;

public class AssistedCamera : MonoBehaviour 
{
	public UICheckbox checkbox;
	
	void OnActivate () 
	{
		var b = checkbox.isChecked;
		
		if(b){
			Messenger<bool>.Broadcast("SetAssistedZoom", b);
		}
		else{
			Messenger<bool>.Broadcast("SetAssistedZoom", false);
		}
	}
}
