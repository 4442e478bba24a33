/*
 * When the build type asks for it, sets this object's draggable panel scroll wheel factor to
 * -0.02.
 */
using UnityEngine;

public class DragPanelScrollFix : MonoBehaviour {

	void Start()
	{
		if(GAME.GetBuildType().IsMouseScrollCorrectionNeded())
		{		
			UIDraggablePanel panel = this.gameObject.GetComponent<UIDraggablePanel>();
				
			if( panel != null )
				panel.scrollWheelFactor = -0.02f;
		}
	}
}
