/*
 * On non-mobile builds Start destroys the assigned button; otherwise each click broadcasts
 * IncreaseRadius.
 */
using UnityEngine;

public class RegionIncrease : MonoBehaviour 
{
	public GameObject RegionIncreaseButton;
	
	void Start()
	{
		if(!GAME.GetBuildType().IsMobile()){
			Destroy(RegionIncreaseButton);
		}
	}
	
	void OnClick()
	{
		Messenger.Broadcast("IncreaseRadius");
	}
}
