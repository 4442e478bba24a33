/*
 * Describes the free Windows edition as an IBuildType: desktop, no scroll correction, only the
 * skeletal system, and one link for rate, market and pro. It touches no scene objects, so
 * constructing it has no side effects.
 */
using UnityEngine;

public class WindowsFreeBuildType: IBuildType {

	private string buildName;
	private string proUrl;
	private string rateUrl;
	private string marketUrl;
		
	private bool isMobile;
	private bool isMouseScrollCorrectionNeded;
	private string[] availableSystems;
	
	public WindowsFreeBuildType() {
		buildName = "WindowsFree";
		isMobile = false;
		isMouseScrollCorrectionNeded = false;

		availableSystems = new string[]{ "Skeletal System" };

		rateUrl = "http://www.anatomy3d.example/buy.html";
		marketUrl = "http://www.anatomy3d.example/buy.html";
		proUrl = "http://www.anatomy3d.example/buy.html";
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
	/// A null array is logged and still returned; here the constructor always sets one entry.
	/// </summary>
	string[] IBuildType.GetAvailableSystems(){
		if (availableSystems == null){
			Debug.LogError("availableSystems not set!");
		}
		
		return availableSystems;
	}

}
