/*
 * Zooms the orbit camera in while this button is held: the press handler records whether it is
 * down, and Update lowers TBDragOrbit's IdealDistance each frame. Start looks up the orbit
 * component once.
 */
using UnityEngine;

public class ZoomIn : MonoBehaviour 
{
	public GameObject OrbitCam;
	private TBDragOrbit Orbit;
	public float sensitivity = 0.02f;
	private bool clicked = false;

	void Start () 
	{
		Orbit = OrbitCam.GetComponent<TBDragOrbit>();
	}
	
	void OnEnable()
	{
		UIEventListener.Get (this.gameObject).onPress += this.OnPressed;
	}
	
	void OnDisable()
	{
		UIEventListener.Get (this.gameObject).onPress -= this.OnPressed;
	}
	
	private void OnPressed(GameObject go, bool b)
    {
    	if(b){
    		clicked = true;
    	}
    	else{
    		clicked = false;
    	}
    }
	
	void Update ()
	{
		if(clicked){
			// Scaled by frame time, so holding for one second removes 0.02 at the default
			// sensitivity, whatever the frame rate; no limit is applied here.
			Orbit.IdealDistance -= Time.deltaTime * sensitivity;
		}
	}
	
}
