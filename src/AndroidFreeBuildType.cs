/*
 * Describes the free Android edition as an IBuildType: the constructor fixes every setting once,
 * including switching on the scene object named SupportFreeAppGO, and the explicit interface
 * methods hand those values back unchanged.
 */
using UnityEngine;

public class AndroidFreeBuildType: IBuildType {

	private string buildName;
	private string rateUrl;
	private string marketUrl;
	private string proUrl;
		
	private bool isMobile;
	private bool isMouseScrollCorrectionNeded;
	private string[] availableSystems;
	
	/// <summary>
	/// This constructor does scene lookups, so it needs the scene loaded, and GameObject.Find only
	/// returns active objects.
	/// </summary>
	public AndroidFreeBuildType() {
		buildName = "AndroidFree";
		isMobile = true;
		isMouseScrollCorrectionNeded = false;

		NGUITools.SetActive(GameObject.Find("SupportFreeAppGO"), true);
		
		availableSystems = new string[]{ "Skeletal System", "Muscular System" };
		
		rateUrl = "https://market.android.com/details?id=com.example.anatomy3d";
		marketUrl = "https://market.android.com/details?id=com.example.anatomy3d";
		proUrl = "https://market.android.com/details?id=com.example.anatomy3dpro";
	}

	string IBuildType.GetBuildName()
	{
		return buildName;
	}
	
	bool IBuildType.IsMobile()
	{
		return isMobile;
	}
	
	bool IBuildType.IsMouseScrollCorrectionNeded(){
		return isMouseScrollCorrectionNeded;
	}

	string IBuildType.GetRateURL()
	{
		return rateUrl;
	}
	
	string IBuildType.GetMarketURL()
	{
		return marketUrl;
	}
	
	string IBuildType.GetProURL()
	{
		return proUrl;
	}
	
	/// <summary>
	/// This logs an error but still returns the array, so a null would reach the caller; here the
	/// constructor always sets two entries.
	/// </summary>
	string[] IBuildType.GetAvailableSystems(){
		if (availableSystems == null){
			Debug.LogError("availableSystems not set!");
		}
		
		return availableSystems;
	}

}
