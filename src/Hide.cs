using UnityEngine;

public class Hide : MonoBehaviour, IRemovable {
	
	public void Init(){
		transform.renderer.enabled = false;
		transform.gameObject.layer = 2;
		DB.SetObjectState(transform, OState.Hidden);
	}
	
	public void Remove(){
		Destroy(this);
	}
}
