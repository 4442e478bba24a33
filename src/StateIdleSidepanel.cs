/*
 * Idle side panel state: it marks no tab current and only logs on update and end.
 */
using UnityEngine;

public class StateIdleSidepanel : SKState<SidepanelButtonsControl>
{

	public override void begin()
	{
		_machine.context.tabState = SidepanelButtonsControl.TabState.Idle;
	}

	public override void update( float deltaTime )
	{
		Debug.Log( "Idle state update" );		
	}

	public override void end()
	{
		Debug.Log( "Idle state ended" );
	}
}
