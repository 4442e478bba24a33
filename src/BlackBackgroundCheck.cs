using UnityEngine;


public class BlackBackgroundCheck : MonoBehaviour {
	
	//This is the width with black border on it. If it lower than this than the game is on a HD resolution and the black border isn't needed.
	public float screenWidth;
	// Use this for initialization
	void Awake () {
		if(Screen.width<=screenWidth)
		{
			gameObject.active = false;
		}
	}
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
