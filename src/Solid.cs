/*
 * Makes the object opaque and visible. It enables the renderer, returns the object to the default
 * layer so raycasts hit it again, switches to the Diffuse shader at alpha 1 and records Solid in
 * DB.
 */
using UnityEngine;

public class Solid : MonoBehaviour, IRemovable {
	
	public void Init(){
		transform.renderer.enabled = true;
		transform.gameObject.layer = GAME.LayerCenter.Default;
		Shader s = Shader.Find("Diffuse");
		transform.renderer.material.shader = s;
		Color c = transform.renderer.material.color;
		c.a = 1f;
		transform.renderer.material.color = c;
		DB.SetObjectState(transform, OState.Solid);
	}
	
	public void Remove(){
		Destroy (this);
	}
}
