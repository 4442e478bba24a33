/*
 * Drives a four-tab side panel through a state machine. Clicks on each button in
 * sidepanelButtonList reach OnClick, which takes the part of the button name after '$'. It either
 * switches to that tab's state or, when that tab is already current, toggles the panel open or
 * closed. Each tab state activates its tab and asks the panel to open through ShowSidepanel, and
 * closing the panel returns the machine to idle. SidepanelExpanded changes only after the show or
 * hide animation finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SidepanelButtonsControl : MonoBehaviour 
{
	public enum TabState
	{ 
		Idle,
		Hierarchy,
		Data,
		Help,
		About
	}
		
	public Color defaultColor;
	public GameObject Sidepanel;
	public bool SidepanelExpanded;

	public TabState tabState;
	
	[SerializeField]
	public List<GameObject> sidepanelButtonList = new List<GameObject>();
	[SerializeField]
	public List<GameObject> sidepanelTabList = new List<GameObject>();

	private SKStateMachine<SidepanelButtonsControl> _machine;

	/// <summary>
	/// Button names must hold this character right before the tab name, as in "Btn$Data".
	/// </summary>
	private string separator = "$";

	void OnEnable()
	{
		// Each handler added here is removed with the same method in OnDisable, so these two lists
		// must stay matched.
		Messenger.AddListener( "ResetObjects", new Callback( OnReset ) );
		Messenger.AddListener( "ShowSidepanel", new Callback ( OnShowSidepanel ));
		Messenger.AddListener( "HideSidepanel", new Callback ( OnHideSidepanel ));

		foreach (GameObject button in sidepanelButtonList) 
		{
			UIEventListener.Get( button ).onClick += OnClick;		
		}
		
	}

	void OnDisable()
	{
		Messenger.RemoveListener( "ResetObjects", new Callback( OnReset ) );
		Messenger.RemoveListener( "ShowSidepanel", new Callback ( OnShowSidepanel ));
		Messenger.RemoveListener( "HideSidepanel", new Callback ( OnHideSidepanel ));

		foreach (GameObject button in sidepanelButtonList)
		{
			UIEventListener.Get( button ).onClick -= OnClick;
		}
	}

	void Start () 
	{	
		// The machine starts idle, and OnClick relies on it, so it only exists once Start has run.
		_machine = new SKStateMachine<SidepanelButtonsControl>( this, new StateIdleSidepanel() );
	}
	
	void OnReset ()
	{
		// Hides only when expanded, so a reset never opens a collapsed panel.
		OnHideSidepanel();	
	}
	
	private void OnClick ( GameObject go )
	{
		switch( ProcessName( go.name ) )
		{
		case "Hierarchy":
			// Clicking the current tab's button toggles the panel, and hiding also goes idle; a
			// different tab switches state instead.
			if( _machine.context.tabState == TabState.Hierarchy ) { StartCoroutine( OnSidepanelToggle() ); }
			else { _machine.changeState<StateHierarchySidepanel>(); }
			break;
		case "Data":
			if( _machine.context.tabState == TabState.Data ) { StartCoroutine( OnSidepanelToggle() ); }
			else {_machine.changeState<StateDataSidepanel>(); }
			break;
		case "Help":
			if( _machine.context.tabState == TabState.Help ) { StartCoroutine( OnSidepanelToggle() ); }
			else {_machine.changeState<StateHelpSidepanel>(); }
			break;
		case "About":
			if( _machine.context.tabState == TabState.About ) { StartCoroutine( OnSidepanelToggle() ); }
			else {_machine.changeState<StateAboutSidepanel>(); }
			break;
		default:
			break;
		}
	}
	
	public void ActivateTab ( GameObject tab, GameObject tabButton )
	{
			if( tab != null ) { NGUITools.SetActive( tab, true ); }
			else { Debug.LogError ("Tab does not exist!"); }

			// The active tab's button sprite is tinted black, and DeactivateTab restores
			// defaultColor.
			if( tabButton != null ) { tabButton.GetComponentInChildren<UISprite>().color = Color.black; }
			else { Debug.LogError( "Tab button does not exist" ); }			
	}
	
	public void DeactivateTab( GameObject tab, GameObject tabButton)
	{
			if( tabButton != null ) { tabButton.GetComponentInChildren<UISprite>().color = defaultColor; }
			else
				Debug.LogError( "Tab button does not exist" );
			
			NGUITools.SetActive( tab, false );			
	}

	string ProcessName( string name )
	{
		// Needs at least one separator: "Btn$Help" yields "Help", while a name without '$' makes
		// fields[1] throw.
		string[] fields = name.Split( separator[0] );
		return fields[1];		
	}
	
	IEnumerator OnSidepanelToggle() 
	{
			// The flag flips only after the animation stops, so a toggle started mid-animation
			// still sees the old value.
			if( SidepanelExpanded ) 
			{
				Sidepanel.animation.Play("HideSidepanel");
				
				while( Sidepanel.animation.isPlaying )
				{ yield return null; }
				
				SidepanelExpanded = false;
				
				// Closing the panel also leaves the current tab state for idle.
				_machine.changeState<StateIdleSidepanel>();
		}
		
			else 
			{ 
				Sidepanel.animation.Play("ShowSidepanel");
				
				while( Sidepanel.animation.isPlaying )
				{ yield return null;}

				SidepanelExpanded = true;
			}			
	}
	
	void OnShowSidepanel()
	{
		// Toggles with no check; the tab states send ShowSidepanel only while the panel is
		// collapsed.
		StartCoroutine( OnSidepanelToggle () );
	}
	
	void OnHideSidepanel()
	{
		if( SidepanelExpanded ) { StartCoroutine( OnSidepanelToggle () ); }
	}
}
