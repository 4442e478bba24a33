/*
 * Describes the paid Android edition as an IBuildType: all eight systems are offered, and the
 * rate, market and pro links share one value. The constructor also hides the AdManagerAndroid
 * scene object. Values are fixed at construction and only read afterwards, through explicit
 * interface members.
 */
using UnityEngine;

public class AndroidProBuildType: IBuildType {

	private string buildName;
	private string proUrl;
	private string rateUrl;
	private string marketUrl;
		
	private bool isMobile;
	private bool isMouseScrollCorrectionNeded;
	private string[] availableSystems;
	
	public AndroidProBuildType() {
		buildName = "AndroidPro";
		isMobile = true;
		isMouseScrollCorrectionNeded = false;

		// Deactivating by name depends on that object being active in the loaded scene, since
		// GameObject.Find skips inactive objects.
		NGUITools.SetActive(GameObject.Find("AdManagerAndroid"), false);

		availableSystems = new string[]{ "Skeletal System", "Muscular System", "Urinary System", "Reproductive System", "Digestive System", "Respiratory System", "Nervous System", "Circulatory System"};

		rateUrl = "https://market.android.com/details?id=com.example.anatomy3dpro";
		marketUrl = "https://market.android.com/details?id=com.example.anatomy3dpro";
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
	/// The null check is only a guard; with the eight-entry array set in the constructor it does
	/// not fire.
	/// </summary>
	string[] IBuildType.GetAvailableSystems(){
		if (availableSystems == null){
			Debug.LogError("availableSystems not set!");
		}
		
		return availableSystems;
	}

}
