/*
 * Shows or hides a progress message on ShowStaticProgress and HideStaticProgress broadcasts. It
 * moves itself to the origin or off screen to x = -1000 instead of deactivating, because
 * deactivating would run OnDisable and remove the listeners that bring it back.
 */
using UnityEngine;

public class StaticProgress : MonoBehaviour 
{
	public UILabel progressLabel;
	
	void OnEnable()
    {
        Messenger<string>.AddListener("ShowStaticProgress", OnShowStaticProgress);
		Messenger.AddListener("HideStaticProgress", OnHideStaticProgress);
    }
	
    void OnDisable()
    {
        Messenger<string>.RemoveListener("ShowStaticProgress", OnShowStaticProgress);
		Messenger.RemoveListener("HideStaticProgress", OnHideStaticProgress);
    }
    
    void OnShowStaticProgress(string msg)
    {
		progressLabel.text = msg;
		
		transform.localPosition = new Vector3 (0,0 , 0);
    }
	
	void OnHideStaticProgress()
    {
		progressLabel.text = string.Empty;
		
		transform.localPosition = new Vector3(-1000, 0 , 0);
    }
	
}
