/*
 * Pops up an upgrade prompt at growing intervals and handles its two buttons. Update compares real
 * time since startup with a threshold that grows with the square of count. Show and Hide each
 * toggle the dialog's active state and slide it on or off screen. YES opens the current build
 * type's pro URL, and both buttons close the dialog.
 */
using UnityEngine;

public class SupportFreeApp : MonoBehaviour 
{
	public GameObject NO, YES, SupportFreeAppDialog;
	public float startTime = 0,
				 nextDisplayTime = 120;
	private int count = 1;
	
	void OnEnable()
	{
		UIEventListener.Get(YES).onClick += this.OnClick;
		UIEventListener.Get(NO).onClick += this.OnClick;
	}
	
	void OnDisable()
	{
		
	}
	
	void Start()
	{
		NGUITools.SetActive(SupportFreeAppDialog, false);
		startTime = Time.realtimeSinceStartup;
	}
	
	void Update()
	{
		// With the defaults the threshold is startTime + 120·count², so prompts appear at 120 s,
		// then 480 s, then 1080 s; realtimeSinceStartup ignores Time.timeScale.
		if(Time.realtimeSinceStartup > startTime + nextDisplayTime*count*count){
			count++;
			Show();	
		}
	}
	
	private void OnClick(GameObject go)
    {
		// Buttons are told apart by GameObject name, so they must be named exactly YES and NO.
		if(go.name == "YES")
		{
			Application.OpenURL(GAME.GetBuildType().GetProURL());
			Hide();
		}
		else if(go.name == "NO")
		{
			Hide();
		}
    }
	
	private void Hide()
    {
		NGUITools.SetActive(SupportFreeAppDialog, false);
		Vector3 p = new Vector3();
		p = SupportFreeAppDialog.transform.localPosition;
		p.x = -1000;
		SupportFreeAppDialog.transform.localPosition = p;
    }
	
	private void Show()
    {
		NGUITools.SetActive(SupportFreeAppDialog, true);
		Vector3 p = new Vector3();
		p = SupportFreeAppDialog.transform.localPosition;
		p.x = 2;
		SupportFreeAppDialog.transform.localPosition = p;
    }
	
}
