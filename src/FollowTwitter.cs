/*
 * Opens a fixed social profile in the browser when clicked.
 */
using UnityEngine;

public class FollowTwitter : MonoBehaviour {

	void OnClick()
	{
		Application.OpenURL("https://twitter.com/#!/ExampleApp");
	}
}
