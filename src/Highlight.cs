/*
 * Init blends the object's material from its DB color to a highlight color; Remove restores the DB
 * color.
 */
using UnityEngine;
using System.Collections;

public class Highlight : MonoBehaviour, IRemovable {

	public float sensitivity = 6f;
	
    private Color _highlightColor = new Color(2.0f, 1.0f, 0.3f);
	
	public void Init(){
		StartCoroutine(Transition(DB.GetObjectColor(transform), _highlightColor));
	}
	
	private IEnumerator Transition(Color a, Color b){
		float t = 0.0f;
		while ( t < 1.0f ){
			// With sensitivity 6 the blend finishes in about 1/6 s. Color.Lerp clamps t, so the
			// last step never overshoots.
			t += Time.deltaTime * sensitivity;
			renderer.material.color = Color.Lerp(a, b, t);
			yield return null; // wait for next frame
		}	
	}

	public void Remove(){
		renderer.material.color = DB.GetObjectColor(transform);
		Destroy(this);
	}
}
