/*
 * Every slider change broadcasts RadiusChange with the slider value and also calls
 * DB.RadiusChange, but only while OSelection has a current selection; scroll events are only
 * logged.
 */
using UnityEngine;

public class RegionSlider : MonoBehaviour 
{
	public UISlider slider;
	
	void OnSliderChange()
	{
		Messenger<float>.Broadcast("RadiusChange", slider.sliderValue);
		
		if(OSelection.currentSelection != null)
		{
			DB.RadiusChange(slider.sliderValue);
		}
	}
	
	void OnScroll(float delta)
	{
		Debug.Log(delta.ToString());
	}
}
