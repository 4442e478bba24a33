/*
 * Describes the paid iOS edition as an IBuildType: mobile, no scroll correction and all eight
 * systems. The rate and market links share one value, and the pro link has another. Nothing in the
 * scene is changed.
 */
using UnityEngine;

public class iOSProBuildType : IBuildType {
	
	private string buildName;
	private string rateUrl;
	private string marketUrl;
	private string proUrl;
		
	private bool isMobile;
	private bool isMouseScrollCorrectionNeded;
	private string[] availableSystems;
	
	public iOSProBuildType() {
		buildName = "iOSPro";
		isMobile = true;
		isMouseScrollCorrectionNeded = false;
		
		availableSystems = new string[]{ "Skeletal System", "Muscular System", "Urinary System", "Reproductive System", "Digestive System", "Respiratory System", "Nervous System", "Circulatory System"};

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
	/// Because the members are explicit interface implementations, this array is reachable only
	/// through an IBuildType reference; the null branch only logs.
	/// </summary>
	string[] IBuildType.GetAvailableSystems(){
		if (availableSystems == null){
			Debug.LogError("availableSystems not set!");
		}
		
		return availableSystems;
	}

}
