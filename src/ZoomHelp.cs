/*
 * A click destroys this whole object, dismissing the zoom help for the rest of the scene.
 */
using UnityEngine;

public class ZoomHelp : MonoBehaviour {

	private void OnClick(){
		Destroy (gameObject);
	}
}
