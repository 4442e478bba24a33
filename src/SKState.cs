/// <summary>
/// Abstract base for states over context type T. After setMachine, subclasses reach the machine
/// through _machine, must implement begin, update and end, and may override the empty reason hook.
/// </summary>
public abstract class SKState<T>
{
	protected SKStateMachine<T> _machine;

	public abstract void begin();
	public abstract void update( float deltaTime );
	public abstract void end();
	

	public void setMachine( SKStateMachine<T> machine )
	{
		_machine = machine;
	}

	public virtual void reason()
	{}
}
