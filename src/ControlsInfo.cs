/*
 * Manages the touch-controls help window. Start reads a saved show-on-start preference, and
 * messenger events and button clicks slide the window in or out. The component also keeps the
 * show-on-start checkbox and the saved preference in sync. The preference is saved as the string
 * "1" or "0" under a PlayerPrefs key it shares with ShowOnStart, and each change is broadcast so
 * checkboxes that listen can update. Closing plays a slide-out animation and deactivates the
 * window only after that animation ends. Listeners are added in OnEnable and removed in OnDisable,
 * so a disabled component gets no events.
 */
using UnityEngine;
using System.Collections;

public class ControlsInfo : MonoBehaviour {
	public float duration = 5f;
	public float pause = 2f;
	private float startTime = 0;
	private float elapsedTime = 0;
	
	// Only do this bit if it's first time launch.. else animate thingo
	// Will trigger first show, then OK section will have a checkbox say don't show again
	// Which changes default behaviour on next start to NOT show this below
	private bool showTouchInfo = true;
	private bool showSwipeInfo = true;
	
	public GameObject touchControlsInfoWindow;
	public GameObject touchControlsInfoWindowCloseButton;
	public GameObject InfoWindow;
	public GameObject showOnStartCheck;
	public GameObject panelControlsInfoWindow;
	
	private bool swipeInfoShown = false;

	private void Start(){
		// Overrides whatever duration was set in the Inspector.
		duration = 10;
		// Any stored value other than "1" turns off the automatic show. On first launch the key is
		// written as "1" and saved, so the window shows by default.
		if(PlayerPrefs.HasKey("ShowControlsOnStart")){
			if(PlayerPrefs.GetString("ShowControlsOnStart") == "1"){
				showTouchInfo = true;
			}else{
				showTouchInfo = false;
			}
		}else{
			PlayerPrefs.SetString("ShowControlsOnStart", "1");
			PlayerPrefs.Save();
			showTouchInfo = true;
		}
	}
	
	private void OnEnable(){
		Messenger.AddListener("ShowHelpControlInfo", OnShowControlHelpInfo);
		Messenger.AddListener("ShowHelp", OnShowControlHelp);
		Messenger.AddListener("FirstPanelExpandDone", OnFirstPanelExpandDone);
		Messenger.AddListener("PanelExpanded", OnPanelExpanded);
		Messenger.AddListener("PanelRetracted", OnPanelRetracted);
		Messenger<bool>.AddListener("ShowControlsOnStartChange", OnShowControlsOnStartChange);
		// These subscriptions match the removals in OnDisable, so handlers don't pile up when the
		// object is toggled on and off.
		UIEventListener.Get(touchControlsInfoWindowCloseButton).onClick += OnCloseButtonClick;
		UIEventListener.Get(showOnStartCheck).onClick += OnShowOnStartChange;
	}
	private void OnDisable(){
		Messenger.RemoveListener("ShowHelpControlInfo", OnShowControlHelpInfo);
		Messenger.RemoveListener("ShowHelp", OnShowControlHelp);
		Messenger.RemoveListener("FirstPanelExpandDone", OnFirstPanelExpandDone);
		Messenger.RemoveListener("PanelExpanded", OnPanelExpanded);
		Messenger.RemoveListener("PanelRetracted", OnPanelRetracted);
		Messenger<bool>.RemoveListener("ShowControlsOnStartChange", OnShowControlsOnStartChange);
		UIEventListener.Get(touchControlsInfoWindowCloseButton).onClick -= OnCloseButtonClick;
		UIEventListener.Get(showOnStartCheck).onClick -= OnShowOnStartChange;
	}
	
	/// <summary>
	/// While the automatic help is active, the first panel expansion turns off the swipe hint for
	/// good.
	/// </summary>
	private void OnFirstPanelExpandDone(){
		if(showTouchInfo){
			showSwipeInfo = false;
			HideSwipeInfo();
		}
	}
	private void OnPanelExpanded(){
		if(showSwipeInfo){
			HideSwipeInfo();
		}
	}
	private void OnPanelRetracted(){
	}
	
	/// <summary>
	/// Clearing showTouchInfo stops later ShowHelpControlInfo events from reopening the window.
	/// ShowHelp still opens it.
	/// </summary>
	private void OnCloseButtonClick(GameObject go){
		showTouchInfo = false;
		StartCoroutine(EndSequence());
	}
	
	private IEnumerator EndSequence(){
		touchControlsInfoWindow.animation.Play("InfoControlWindowlSlideOut");
		while(touchControlsInfoWindow.animation.isPlaying) yield return null;
		// Deactivation waits for the slide-out to finish, so the animation is seen in full rather
		// than cut off.
		NGUITools.SetActive(InfoWindow, false);
	}
	
	/// <summary>
	/// Both branches of the HasKey check do the same work: the checkbox state is written as "1" or
	/// "0", broadcast and then saved.
	/// </summary>
	private void OnShowOnStartChange(GameObject go){
		if(PlayerPrefs.HasKey("ShowControlsOnStart")){
			if(showOnStartCheck.GetComponent<UICheckbox>().isChecked){
				PlayerPrefs.SetString("ShowControlsOnStart", "1");
				
				Messenger<bool>.Broadcast("ShowControlsOnStartChange", true);
			}else{
				PlayerPrefs.SetString("ShowControlsOnStart", "0");
				Messenger<bool>.Broadcast("ShowControlsOnStartChange", false);
				
			}
		}else{
			if(showOnStartCheck.GetComponent<UICheckbox>().isChecked){
				PlayerPrefs.SetString("ShowControlsOnStart", "1");
				Messenger<bool>.Broadcast("ShowControlsOnStartChange", true);
			}else{
				PlayerPrefs.SetString("ShowControlsOnStart", "0");
				Messenger<bool>.Broadcast("ShowControlsOnStartChange", false);
			}
		}
		
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Also receives the broadcast from ShowOnStart, so both checkboxes follow whichever one was
	/// clicked.
	/// </summary>
	private void OnShowControlsOnStartChange(bool b){
		showOnStartCheck.GetComponent<UICheckbox>().isChecked = b;
	}
	
	/// <summary>
	/// ShowHelp always opens the window; ShowHelpControlInfo opens it only while showTouchInfo is
	/// true.
	/// </summary>
	private void OnShowControlHelp(){
		StartTouchInfoSequence();
	}
	
	private void OnShowControlHelpInfo(){
		if(showTouchInfo){
			StartTouchInfoSequence();
		}
	}
	
	private void StartTouchInfoSequence(){
		// Activates the container before the slide-in plays, so the animation runs on an active
		// object.
		NGUITools.SetActive(InfoWindow, true);
		touchControlsInfoWindow.animation.Play("InfoControlWindowlSlideIn");
	}
	
	private void StartPanelInfoSequence(){
		panelControlsInfoWindow.animation.Play("InfoPanelWindowlSlideIn");
	}
	private void HideSwipeInfo(){
		
	}
	
}
