/*
 * On enable, lowers the target panel's scroll wheel factor to 0.010 when the build type asks for
 * mouse scroll correction.
 */
using UnityEngine;

public class AdjustMouseScroll : MonoBehaviour {
    public GameObject draggablePanel;
	// Use this for initialization
	void OnEnable () {
        if(GAME.GetBuildType().IsMouseScrollCorrectionNeded())
        {
            draggablePanel.GetComponent <UIDraggablePanel>().scrollWheelFactor = 0.010f;
        }
	}
}
