/*
 * On entry, marks the cycler's viewState as Normal and sets its icon to NormalState; update and
 * end do nothing.
 */
using UnityEngine;


public class StateNormalView : SKState<CycleObjectViewMode>
{
	public override void begin()
	{
		_machine.context.viewState = CycleObjectViewMode.ViewState.Normal;
		_machine.context.icon.spriteName = "NormalState";
	}
	
	
	public override void update( float deltaTime )
	{
	}
	
	
	public override void end()
	{
	}
	
}
