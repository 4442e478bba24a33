/*
 * Drives the side panel: tab buttons choose which of the TabPanels is shown, and the panel slides
 * in or out by animation. A clicked button's name is parsed to a tab, and HandleTab decides
 * whether to swap panels, slide, or both. ExpandPanel and RetractPanel play the animations and
 * only afterwards update PanelExpanded and re-open input. ExpandTabPanel, RetractTabPanel and
 * ResetObjects messages request the same slides, and showing Hierarchy or Data broadcasts a
 * matching TabActive message.
 */
using System.Collections;
using UnityEngine;

public class TabButtonsControl : MonoBehaviour 
{
	/// <summary>
	/// Cleared whenever a slide coroutine starts and set again only when it ends, so tab clicks
	/// during an animation are dropped.
	/// </summary>
	public bool allowChange = false;
	public bool firstPanelExpandDone =  false;
	public GameObject helpInfo;
	public GameObject[] TabButton;
	public GameObject[] TabPanels;
	public GameObject Panel, TabButtons;
	/// <summary>
	/// Static, so shared by every instance; its integer value indexes TabPanels, which must
	/// therefore list panels in enum order, Hierarchy = 0 through About = 4.
	/// </summary>
	public static tab currentTab;
	public string currentTabName;
	private string separator = "$";
	public UIAtlas atlas;
	
	public enum tab
	{
		Hierarchy,
		Data,
		Settings,
		Help,
		About,
	}
	
	private static bool _panelExpanded = false;
	public static bool PanelExpanded
    {
        set { _panelExpanded = value; }
        get { return _panelExpanded; }
    }
	
	
	void OnEnable()
	{
		Messenger.AddListener("ExpandTabPanel", OnPanelExpand);
		Messenger.AddListener("RetractTabPanel", OnPanelRetract);
		Messenger.AddListener("ResetObjects", OnPanelRetract);
		
		for(int i = 0; i < TabButton.Length; i++){
			UIEventListener.Get (TabButton[i]).onClick += this.OnClickHandler;
		}
	}
	
	void OnDisable()
	{
		Messenger.RemoveListener("ExpandTabPanel", OnPanelExpand);
		Messenger.RemoveListener("RetractTabPanel", OnPanelRetract);
		Messenger.RemoveListener("ResetObjects", OnPanelRetract);
		
		for(int i = 0; i < TabButton.Length; i++){
			UIEventListener.Get (TabButton[i]).onClick -= this.OnClickHandler;
		}
	}
	
	void Start()
	{
		PanelExpanded = false;
		allowChange = true;
		firstPanelExpandDone = false;
		
		currentTab = tab.Data;
		currentTabName = TabPanels[(int)currentTab].name;

		foreach(GameObject go in TabPanels)
		{
			Debug.Log(go.name);
			// Parks every panel far to the left, keeping y and z, so none is visible until ShowTab
			// places one.
			go.transform.localPosition = new Vector3(-10000, go.transform.localPosition.y, go.transform.localPosition.z);
		}
		ShowTab(currentTab);
	}
	
	void OnPanelExpand()
	{
		// FirstPanelExpandDone is broadcast at most once, whether the first expand comes from this
		// message or from TogglePanel.
		if(!firstPanelExpandDone){
			firstPanelExpandDone = true;
			Messenger.Broadcast("FirstPanelExpandDone");
		}
		
		if(!PanelExpanded){
			allowChange = false;
			StartCoroutine(ExpandPanel());
		}
	}
	
	void OnPanelRetract()
	{
		if(PanelExpanded){
			allowChange = false;
			StartCoroutine(RetractPanel());
		}
	}
	
	/// <summary>
	/// Sends HierarchyTabActive again 0.3 s after the click, on top of the broadcasts from ShowTab
	/// and ExpandPanel, so listeners may receive it more than once.
	/// </summary>
	IEnumerator RefreshHierarchy()
	{
		yield return new WaitForSeconds(.3f);
		Messenger.Broadcast("HierarchyTabActive");
	}
	
	IEnumerator RefreshData()
	{
		yield return new WaitForSeconds(.3f);
		Messenger.Broadcast("DataTabActive");
	}

	void OnClickHandler(GameObject go)
	{
		if(allowChange){
			// Button names must hold the tab name after a $, so a button named 1$Data yields Data;
			// names matching no case are ignored.
			switch (ProcessName(go.name))
			{
			case "Hierarchy":
					HandleTab(tab.Hierarchy);
					StartCoroutine(RefreshHierarchy());
					break;
				case "Data":
					HandleTab(tab.Data);
					Debug.Log("Datas");
					StartCoroutine(RefreshData());
					break;
				case "Settings":
					HandleTab(tab.Settings);
					break;
				case "Help":
					HandleTab(tab.Help);
					break;
				case "About":
					HandleTab(tab.About);
					break;
				default:
					break;
			}
		}
	}
	//--------------------------------------------------------------------------------------------------------//
	void HandleTab (tab t)
	{
		// If the panel is expanded and the same tab is clicked, the panel retracts; if another tab
		// is clicked, the panels swap with no slide. If the panel is retracted, the tab is shown
		// first and then the panel slides out.
		if (PanelExpanded) {
			if (currentTab == t) {
				TogglePanel ();
			} else {
				ShowTab (t);
			}
		} else {
			ShowTab (t);
			TogglePanel (); 
		}
	}
	//--------------------------------------------------------------------------------------------------------//
	void ShowTab (tab t)
	{
		HideTab(currentTab);						//hides the currently active tab, to give place for the selected tab
		TabPanels[(int)t].transform.localPosition = new Vector3(384, 0, 0);		//positions the selected tab into view
		currentTab = t;										//updates the current tab for the next round
		RefreshCurrentTab(currentTab);
	}
	//--------------------------------------------------------------------------------------------------------//
	void HideTab(tab t)
	{
		TabPanels[(int)t].transform.localPosition = new Vector3(-10000, 0, 0);
	}
	//--------------------------------------------------------------------------------------------------------//
	void TogglePanel ()
	{
		// This is set here as well because HandleTab calls TogglePanel directly, bypassing the
		// message handlers.
		allowChange = false;
		if(!firstPanelExpandDone){
			firstPanelExpandDone = true;
			Messenger.Broadcast("FirstPanelExpandDone");					
		}
		if(PanelExpanded){
			StartCoroutine(RetractPanel());
		}
		else{
			StartCoroutine(ExpandPanel());
		}
	}
	//--------------------------------------------------------------------------------------------------------//
	IEnumerator ExpandPanel ()
	{
		Messenger.Broadcast("PanelExpanded");
		Panel.animation.Play("TabSlideOut");
		TabButtons.animation.Play ("TabSlideOut");
		// Only Panel's animation is awaited; the TabButtons animation is not checked.
		while (Panel.animation.isPlaying)
			yield return null;
		PanelExpanded = true;
		allowChange = true;
		RefreshCurrentTab (currentTab);
	}
	
	IEnumerator RetractPanel ()
	{
		Messenger.Broadcast("PanelRetracted");
		Panel.animation.Play("TabSlideIn");
		TabButtons.animation.Play ("TabSlideIn");
		while (Panel.animation.isPlaying)
			yield return null;
		PanelExpanded = false;
		allowChange = true;			
	}
	//--------------------------------------------------------------------------------------------------------//
	private string ProcessName(string name)
	{
		// Splits on the first character of separator; fields[1] throws IndexOutOfRangeException
		// when the name has no $.
		string[] fields = name.Split(new char[]{separator[0]});
		return fields[1];
	}
	//--------------------------------------------------------------------------------------------------------//
	void RefreshCurrentTab (tab t)
	{
		var panelname = TabPanels[(int)t].name;
		// The switch is keyed on the panel object's name, not on the enum, so panels must be named
		// exactly Hierarchy or Data for a broadcast to be sent.
		switch (panelname)
		{
			case "Hierarchy":
				Messenger.Broadcast("HierarchyTabActive");
				break;
			case "Data":
				Messenger.Broadcast("DataTabActive");
				break;
			case "Settings":
				break;
			case "Help":
				break;
			case "About":
				break;
			default:
				break;
		}
	}
}
