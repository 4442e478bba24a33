/*
 * Pulses the object's material between its stored color and a highlight color until Remove clears
 * run. It then restores the stored color, clears the DB mark and destroys the component. Start
 * runs as a coroutine that waits for Mark to finish.
 */
using UnityEngine;
using System.Collections;

public class Marker : MonoBehaviour, IRemovable {
	
	public Color hColor = new Color(2.0f, 1.0f, 0.3f);
	public Color oColor;
	public float sensitivity = 1f;
	public bool run = true;
	private bool reverse = false;
	
	private IEnumerator Start(){
		oColor = DB.GetObjectColor(transform);
		yield return StartCoroutine(Mark());
		Clean ();
	}
	
	private IEnumerator Mark(){
		Material m = gameObject.renderer.material;
		while(run){
			if(!reverse){
				float t = 0.0f;
				// Checking run inside each half-cycle lets Remove stop the pulse within a frame,
				// not only at the end of the current fade.
				while(t < 1.0f && run){
					// With sensitivity 1 each fade takes about a second, so a full pulse takes
					// about two.
					t += Time.deltaTime * sensitivity;
					m.color = Color.Lerp(oColor, hColor, t);	
					yield return null;
				}
				reverse = !reverse;
				
			}else{
				float t = 0.0f;
				while(t < 1.0f && run){
					t += Time.deltaTime * sensitivity;
					m.color = Color.Lerp(hColor, oColor, t);
					yield return null;
				}
				reverse = !reverse;
			}
		}
		Clean ();
	}
	
	public void Clean(){
		renderer.material.color = DB.GetObjectColor(transform);
		DB.SetObjectMark(transform, false);
		Destroy (this);
	}

	public void Remove(){
		run = false;
	}
	
}
