using UnityEngine;

public class AssistedCameraToggle : MonoBehaviour {

	public TBDragOrbit Orbit;
	public UICheckbox checkbox;
	
	// Use this for initialization
	void Start () 
	{
		if (Orbit.assistedZoom)
			checkbox.startsChecked = true;
		else
			checkbox.startsChecked = false;
	}
	
	void OnClick () 
	{
		// Show or Hide Assisted Camera
		Messenger< bool >.Broadcast( "SetAssistedZoom", checkbox.isChecked );
	}	
}
