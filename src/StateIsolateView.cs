/*
 * On entry, marks the cycler's viewState as Isolate and sets its icon sprite to IsolateState;
 * update and end do nothing.
 */
using UnityEngine;


public class StateIsolateView : SKState<CycleObjectViewMode>
{
	public override void begin()
	{
		_machine.context.viewState = CycleObjectViewMode.ViewState.Isolate;
		_machine.context.icon.spriteName = "IsolateState";
	}
	
	
	public override void update( float deltaTime )
	{
	}
	
	
	public override void end()
	{
	}
	
}
