/*
 * On screens no wider than screenWidth, sets the background sprite's alpha to alpha at Start.
 */
using UnityEngine;

public class ResolutionCheckForTransparency : MonoBehaviour {
	public UISprite background;
	public float alpha;
	
	public float screenWidth;
	// Use this for initialization
	void Start () {
		Debug.Log("Screen width: "+Screen.width.ToString());
		if(background != null && Screen.width<=screenWidth)
		{
			Color c = background.color;
			c.a = alpha;
			background.color = c;
		}
	}

}
