/*
 * Hides an object: it turns off the renderer, moves the object to the ignore-raycast layer and
 * records Hidden in DB. Remove only drops the component.
 */
using UnityEngine;

public class Hide : MonoBehaviour, IRemovable {
	
	public void Init(){
		transform.renderer.enabled = false;
		transform.gameObject.layer = GAME.LayerCenter.Ignoreraycast;
		DB.SetObjectState(transform, OState.Hidden);
	}
	
	public void Remove(){
		Destroy(this);
	}
}
