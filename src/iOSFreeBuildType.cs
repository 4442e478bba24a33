/*
 * Describes the free iOS edition as an IBuildType: mobile, no scroll correction, the skeletal and
 * muscular systems, and one store link for rate, market and pro. No scene objects are changed.
 */
using UnityEngine;

public class iOSFreeBuildType : IBuildType {
	
	private string buildName;
	private string rateUrl;
	private string marketUrl;
	private string proUrl;
		
	private bool isMobile;
	private bool isMouseScrollCorrectionNeded;
	private string[] availableSystems;
	
	public iOSFreeBuildType() {
		buildName = "iOSFree";
		isMobile = true;
		isMouseScrollCorrectionNeded = false;
		
		availableSystems = new string[]{ "Skeletal System", "Muscular System" };
		
		rateUrl = "https://itunes.apple.com/us/app/anatomy-3d-example/id000000000?mt=8";
		marketUrl = "https://itunes.apple.com/us/app/anatomy-3d-example/id000000000?mt=8";
		proUrl = "https://itunes.apple.com/us/app/anatomy-3d-example/id000000000?mt=8";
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
	/// Returns the two-entry array from the constructor; the null branch only logs.
	/// </summary>
	string[] IBuildType.GetAvailableSystems(){
		if (availableSystems == null){
			Debug.LogError("availableSystems not set!");
		}
		
		return availableSystems;
	}

}
