/*
 * On non-mobile builds Start destroys the assigned button; otherwise each click broadcasts
 * DecreaseRadius.
 */
using UnityEngine;

public class RegionDecrease : MonoBehaviour 
{
	public GameObject RegionDecreaseButton;
	
	void Start()
	{
		if(!GAME.GetBuildType().IsMobile()){
			Destroy(RegionDecreaseButton);
		}
	}

	void OnClick()
	{
		Messenger.Broadcast("DecreaseRadius");
	}
}
