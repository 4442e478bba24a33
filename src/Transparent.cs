/*
 * Switches the object to the Transparent/Diffuse shader, sets its DB color to alpha 0.2 and
 * records Transparent as its state.
 */
using UnityEngine;

public class Transparent : MonoBehaviour, IRemovable {
	
	public void Init(){
		Shader s = Shader.Find("Transparent/Diffuse");
		transform.renderer.material.shader = s;
		// The new alpha is written through DB.SetObjectColor rather than to the material here.
		Color c = DB.GetObjectColor(transform);
		c.a = 0.2f;
		DB.SetObjectColor(transform, c);
		DB.SetObjectState(transform, OState.Transparent);
		
		Debug.Log("Transparent :: Init() -> state: "+DB.GetObjectState(transform));
	}
	
	public void Remove(){
		Destroy (this);
	}
}
