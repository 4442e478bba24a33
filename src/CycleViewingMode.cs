/*
 * On each click, cycles the view mode Normal, Region, Isolate and back to Normal through an
 * SKStateMachine that Start creates in the Normal state; Update ticks the machine every frame.
 * viewState and the icon are written only by the state classes' begin methods, so OnClick picks
 * the next state from the value the last state left.
 */
using UnityEngine;

public class CycleObjectViewMode : MonoBehaviour 
{
    SKStateMachine<CycleObjectViewMode> _machine;
    public ViewState viewState;
    public UISprite icon;
    
    public enum ViewState
    {
        Normal,
        Region,
        Isolate
    }
    
	void Start () 
    {
        _machine = new SKStateMachine<CycleObjectViewMode>(this, new StateNormalView());
	}
	
    void OnClick()
    {
    	Debug.Log("previous viewState: " + viewState.ToString());
		
		if(viewState == ViewState.Normal)
      		_machine.changeState<StateRegionView>();
		else if(viewState == ViewState.Region)
      		_machine.changeState<StateIsolateView>();
		else if(viewState == ViewState.Isolate)
			_machine.changeState<StateNormalView>();

		Debug.Log(" current viewState: " + viewState.ToString());
    }
    
	void Update () 
    {
        _machine.update(Time.deltaTime);
	
	}
}

public class CycleViewingMode : MonoBehaviour 
{
	void Start () 
	{
	}
	
	void Update () 
	{
	}
}
