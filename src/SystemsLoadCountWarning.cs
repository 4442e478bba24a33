/*
 * Shows a warning panel when SystemsLoadCountWarning is broadcast and hides it when OK is clicked;
 * showing only slides the panel to x = 2.
 */
using UnityEngine;

public class SystemsLoadCountWarning : MonoBehaviour 
{
	public GameObject OK;
	
	void OnEnable()
	{
		Messenger.AddListener("SystemsLoadCountWarning", OnWarning);
		UIEventListener.Get(OK).onClick += this.OnClick;
	}
	
	void OnDisable()
	{
		Messenger.RemoveListener("SystemsLoadCountWarning", OnWarning);
		UIEventListener.Get(OK).onClick -= this.OnClick;
	}
	
	private void OnClick(GameObject go)
    {
		Hide();
    }
	
	void OnWarning()
	{
		Show ();
	}
	
	private void Hide()
    {
		Vector3 p = new Vector3();
		p = transform.localPosition;
		p.x = -1000;
		transform.localPosition = p;
		// Deactivating runs OnDisable, which removes the warning listener and the OK handler, so
		// later broadcasts are not received until the object is enabled again.
		this.gameObject.active = false;
    }
	
	private void Show()
    {
		Vector3 p = new Vector3();
		p = transform.localPosition;
		p.x = 2;
		transform.localPosition = p;
    }
	
}
