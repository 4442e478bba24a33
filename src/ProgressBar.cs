/*
 * A progress bar tied to a scene object that is found by name. The base class finds the object,
 * caches its label and visible position, and shows or hides it by moving it between that position
 * and a fixed hidden spot. DynamicProgressBar adds a UISlider whose value can be set or increased.
 * Init must run before any other member, because it does the lookup and hides the bar.
 */
using UnityEngine;

public class DynamicProgressBar : ProgressBar{
	private UISlider slider;
	
	public DynamicProgressBar(string name):base(name){
		
	}

	public void Init(){
		// Initialize leaves the bar hidden; Reset shows it again with the slider at 0 and an empty
		// label.
		Initialize();
		
		slider = progressObject.GetComponentInChildren<UISlider>();
		slider.sliderValue = 0;
	}
	public void Update(float v){
		// Adds to the current value: ten calls with 0.1 take the slider from 0 to 1.
		slider.sliderValue += v;
	}
	public void UpdateValue(float v){
		slider.sliderValue = v;
	}
	public void UpdateLabel(string label){
		progressLabel.text = label;
	}
	public void Reset(){
		slider.sliderValue = 0.0f;
		progressLabel.text = string.Empty;
		Show();
	}
}

public abstract class ProgressBar {
	Vector3 visiblePos;
	Vector3 hiddenPos;
	string progressObjectName;
	
	protected GameObject progressObject;
	protected UILabel progressLabel;
	
	public ProgressBar(string name){
		progressObjectName = name;
		hiddenPos = new Vector3(-1000,0,0);
	}
	
	protected virtual void Initialize(){
		progressObject = GameObject.Find (progressObjectName);
		// A missing object is logged, and the label and visible position stay unset.
		if(progressObject == null){
			Debug.LogError("progressObject not set");
			return;
		}
		progressLabel = progressObject.GetComponentInChildren<UILabel>();
		// Saves the scene position before Hide moves the object, so Show can restore it.
		visiblePos = progressObject.transform.position;

		Hide();
	}
	public virtual void Hide(){
		progressObject.transform.position = hiddenPos;
	}
	
	protected virtual void Show(){
		progressObject.transform.position = visiblePos;
	}
}
