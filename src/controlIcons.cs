/*
 * On builds that are not mobile, switches this help icon sprite to "mouse_icons" and rewrites the
 * labels to describe mouse controls; on mobile builds the sprite and labels keep their scene
 * values.
 */
using UnityEngine;

public class controlIcons : MonoBehaviour {
    public UILabel selectObjectLabel;
    public UILabel selectAndZoomObjectLabel;
    public UILabel rotateObjectLabel;
    public UILabel panObjectLabel;
    public UILabel zoomObjectLabel;
    public UILabel groupHelpLabel;
	// Use this for initialization
	void Start () {
        if (!GAME.GetBuildType().IsMobile())
        {
            // The sprite is read from this object, so it must carry a UISprite.
            this.gameObject.GetComponent<UISprite>().spriteName = "mouse_icons";
            groupHelpLabel.text = "Mouse Controls";
            selectObjectLabel.text = "Left Click\nSelect Object";
            selectAndZoomObjectLabel.text = "Double Left Click\nSelect and zoom in on object";
            rotateObjectLabel.text = "Left Click and Drag\nRotate around selected object";
            panObjectLabel.text = "Left and Right Click + Drag\nPan";
            zoomObjectLabel.text = "Scrollwheel Up/Down\nZoom in/out";
        }
	}
}
