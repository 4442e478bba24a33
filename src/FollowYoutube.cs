/*
 * Opens a fixed video channel in the browser when clicked.
 */
using UnityEngine;

public class FollowYoutube : MonoBehaviour {

	void OnClick()
	{
		Application.OpenURL("http://www.youtube.com/ExampleApp");
	}
}
