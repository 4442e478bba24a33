/*
 * Initial state of the SystemsControl state machine; its begin, update and end hooks do nothing.
 */
using UnityEngine;

public class StateSystems : SKState<SystemsControl>
{
	public override void begin()
	{
	}

	public override void update(float deltaTime)
	{
	}

	public override void end()
	{
	}
}
