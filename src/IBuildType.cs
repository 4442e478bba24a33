/*
 * Contract for a build variant: its name, its rate, market and pro URLs, a mobile flag, a
 * scroll-correction flag and the available systems.
 */
using UnityEngine;

public interface IBuildType	{
	
	string GetBuildName();
	
	string GetRateURL();
	
	string GetMarketURL();
	
	string GetProURL();
	
	bool IsMobile();
	
	bool IsMouseScrollCorrectionNeded();
	
	string[] GetAvailableSystems();
}
