/*
 * A click opens the rating URL supplied by the current build type.
 */
using UnityEngine;

public class RateApp : MonoBehaviour {
	
	private void OnClick(){
		Application.OpenURL(GAME.GetBuildType().GetRateURL());
	}
}
