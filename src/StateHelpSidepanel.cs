/*
 * Help tab state: on begin it marks Help current, shows its tab, tints its button and opens the
 * panel if collapsed; on end it hides the tab.
 */
using UnityEngine;

public class StateHelpSidepanel : SKState<SidepanelButtonsControl>
{
	GameObject tab;
	GameObject tabButton;
	string tabName = "Help";

	public override void begin()
	{
		_machine.context.tabState = SidepanelButtonsControl.TabState.Help;
		
		// The tab must be named "HelpTab", and the button is the first whose name contains "Help".
		tab = _machine.context.sidepanelTabList.Find ( 
   				delegate(GameObject o) { return o.name == this.tabName + "Tab"; });
		
		tabButton = _machine.context.sidepanelButtonList.Find( 
   				delegate(GameObject o) { return o.name.Contains(this.tabName); });
			
		_machine.context.ActivateTab( tab, tabButton );
		
		// Skipped when expanded, since the message toggles.
		if( !_machine.context.SidepanelExpanded ) { Messenger.Broadcast("ShowSidepanel"); }
	}

	public override void update( float deltaTime )
	{
	}

	public override void end()
	{
		_machine.context.DeactivateTab( tab, tabButton );
	}
}
