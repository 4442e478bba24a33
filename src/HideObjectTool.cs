/*
 * Toggles the shared static OSelection.selectObjectMode on click and shows the sprite that matches
 * the new mode.
 */
using UnityEngine;

public class HideObjectTool : MonoBehaviour 
{
	public UISprite icon;
	
	void OnEnable()
	{
		Messenger.AddListener("ResetObjects", OnObjectReset);
	}
	
	void OnDisable()
	{
		Messenger.RemoveListener("ResetObjects", OnObjectReset);
	}
	
	void OnObjectReset()
	{
		// Only the sprite is reset to SelectObject; selectObjectMode is not changed here.
		icon.spriteName = "SelectObject";
	}
	
	void OnClick()
	{
		OSelection.selectObjectMode = !OSelection.selectObjectMode;
		
		if (OSelection.selectObjectMode)
		{
			icon.spriteName = "SelectObject";
		}
		else
		{
			icon.spriteName = "HideObject";
		}
	}
	
	
}
