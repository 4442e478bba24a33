using UnityEngine;

public class visibilityTest : MonoBehaviour {
	
	void OnBecameVisible()
	{
		//run function only when object becomes visible
		gameObject.renderer.enabled = true;
	}
	
	void OnBecameInvisible()
	{
		//run function only when object is no longer visible
		gameObject.renderer.enabled = false;
	}
	
}
