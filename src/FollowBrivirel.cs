/*
 * Opens a fixed web page in the browser when clicked.
 */
using UnityEngine;

public class FollowBrivirel : MonoBehaviour {

	void OnClick()
	{
		Application.OpenURL("http://www.app-vendor.example/buy.html");
	}
}
