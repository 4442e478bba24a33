using System;
using System.Collections.Generic;

/// <summary>
/// Holds one state of context type T at a time: changeState ends the current state and begins the
/// new one, keeping one instance per state type; update passes the frame time to the current state.
/// </summary>
public sealed class SKStateMachine<T>
{
	public T context;

	private SKState<T> _currentState;
	private Dictionary<Type, SKState<T>> _states = new Dictionary<Type, SKState<T>>();

	public SKStateMachine( T context, SKState<T> initialState )
	{
		this.context = context;
		_states[initialState.GetType()] = initialState;
		initialState.setMachine( this );
		_currentState = initialState;
		_currentState.begin();
	}

	public void update( float deltaTime )
	{
		_currentState.reason();
		_currentState.update( deltaTime );
	}

	public R changeState<R>() where R : SKState<T>, new()
	{
		SKState<T> state;
		if( !_states.TryGetValue( typeof(R), out state ) )
		{
			state = new R();
			state.setMachine( this );
			_states[typeof(R)] = state;
		}
		_currentState.end();
		_currentState = state;
		_currentState.begin();
		return (R)state;
	}
}
