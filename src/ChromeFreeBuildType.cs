/*
 * Describes the free Chrome edition as an IBuildType: a desktop build with mouse scroll correction
 * on and all eight systems available. Its constructor shows the Notice object and sets the main
 * camera's pinch zoom sensitivity to 0.0002. Values are fixed when it is built.
 */
using UnityEngine;

public class ChromeFreeBuildType: IBuildType {

	private string buildName;
	private string proUrl;
	private string rateUrl;
	private string marketUrl;
		
	private bool isMobile;
	private bool isMouseScrollCorrectionNeded;
	private string[] availableSystems;
	
	public ChromeFreeBuildType() {
		buildName = "ChromeFree";
		isMobile = false;
		isMouseScrollCorrectionNeded = true;

		availableSystems = new string[]{ "Skeletal System", "Muscular System", "Urinary System", "Reproductive System", "Digestive System", "Respiratory System", "Nervous System", "Circulatory System"};
		
		NGUITools.SetActive(GameObject.Find("Notice"), true);

		rateUrl = "http://www.anatomy3d.example";
		marketUrl = "http://www.anatomy3d.example";
		proUrl = "http://www.anatomy3d.example";
		
		// This needs a MainCamera-tagged object carrying TBDragOrbit when the constructor runs;
		// otherwise the lookup chain throws.
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<TBDragOrbit>().pinchZoomSensitivity = 0.0002f;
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
	
	string[] IBuildType.GetAvailableSystems(){
		if (availableSystems == null){
			Debug.LogError("availableSystems not set!");
		}
		
		return availableSystems;
	}

}
