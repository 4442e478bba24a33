/*
 * On Start, sets the object's local y to half the screen height in pixels, using integer division.
 */
using UnityEngine;

public class PanelCentering : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Debug.Log (Screen.height/2);
		Vector3 p = transform.localPosition;
		p.y = Screen.height/2;
		transform.localPosition = p;
	}
	
}
