/*
 * On entry, marks the cycler's viewState as Region and sets its icon to RegionState; update and
 * end do nothing.
 */
using UnityEngine;


public class StateRegionView : SKState<CycleObjectViewMode>
{
	public override void begin()
	{
		_machine.context.viewState = CycleObjectViewMode.ViewState.Region;
		_machine.context.icon.spriteName = "RegionState";
	}
	
	
	public override void update( float deltaTime )
	{
	}
	
	
	public override void end()
	{
	}
	
}
