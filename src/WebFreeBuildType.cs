/*
 * Describes the free web edition as an IBuildType: desktop, no scroll correction, only the
 * skeletal system, and the SupportFreeAppGO object shown. The market and pro links share one
 * value.
 */
using UnityEngine;

public class WebFreeBuildType : IBuildType {
	
	private string buildName;
	private string rateUrl;
	private string marketUrl;
	private string proUrl;
		
	private bool isMobile;
	private bool isMouseScrollCorrectionNeded;
	private string[] availableSystems;
	
	public WebFreeBuildType() {
		buildName = "WebFree";
		isMobile = false;
		isMouseScrollCorrectionNeded = false;

		// This needs the scene loaded with SupportFreeAppGO active, since GameObject.Find only
		// returns active objects.
		NGUITools.SetActive(GameObject.Find("SupportFreeAppGO"), true);
		
		availableSystems = new string[]{ "Skeletal System" };
		
		rateUrl = "https://www.facebook.com/example.anatomy3d";
		marketUrl = "http://www.anatomy3d.example/store.html";
		proUrl = "http://www.anatomy3d.example/store.html";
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
	/// Returns the one-entry array set in the constructor; the null log is only a guard.
	/// </summary>
	string[] IBuildType.GetAvailableSystems(){
		if (availableSystems == null){
			Debug.LogError("availableSystems not set!");
		}
		
		return availableSystems;
	}

}
