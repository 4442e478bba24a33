/*
 * In one specific build it destroys its own object on enable; otherwise a click activates the exit
 * dialog and broadcasts ExitApp.
 */
using UnityEngine;

public class ExitApp : MonoBehaviour 
{
	public GameObject exitDialog;
	
	void OnEnable()
	{
		if (GAME.GetBuildType().GetBuildName() == "ChromeFree")
		{
			Debug.Log("Trying to destroy!");
			Destroy(this.gameObject);
		}
	}

	void OnClick()
    {
        NGUITools.SetActive(exitDialog, true);
		Messenger.Broadcast("ExitApp");
    }
}
