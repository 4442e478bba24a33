/*
 * Opens a fixed app store page in the browser when clicked.
 */
using UnityEngine;

public class iOSFreeBanner : MonoBehaviour {

	void OnClick()
	{
		Application.OpenURL("https://itunes.apple.com/gb/app/example-app/id000000000?mt=8");
	}
}
