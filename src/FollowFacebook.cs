/*
 * Opens a fixed social page in the browser when clicked.
 */
using UnityEngine;

public class FollowFacebook : MonoBehaviour {

	void OnClick()
	{
		Application.OpenURL("https://www.facebook.com/pages/ExampleApp/000000000000000");
	}
}
