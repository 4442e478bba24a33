/*
 * Tests cover the program's own Messenger, the SK state machine, the build type for each platform,
 * and how a part's state changes reach its renderer and layer. The state machine test calls the
 * machine directly without a program run. The others start one through Fresh.Run.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class OwnClassTests
{
	[Fact]
	public void Messenger_calls_the_listeners_of_a_name_with_the_arguments() => Fresh.Run(() =>
	{
		var heard = new List<string>();
		// Each listener logs its tag with the arguments, so the log shows both the order of calls
		// and the removal.
		Callback<string, int> first = (s, n) => heard.Add("first " + s + n);
		Callback<string, int> second = (s, n) => heard.Add("second " + s + n);
		Messenger<string, int>.AddListener("Event", first);
		Messenger<string, int>.AddListener("Event", second);
		Messenger<string, int>.Broadcast("Event", "a", 1);
		Messenger<string, int>.RemoveListener("Event", first);
		Messenger<string, int>.Broadcast("Event", "b", 2);
		// Names that nobody listens to, with and without arguments, must call no one and must not
		// throw.
		Messenger<string, int>.Broadcast("Other", "c", 3);
		Messenger.Broadcast("Nobody listens");
		Messenger<string>.Broadcast("Nobody listens", "x");
		// first is heard once, before its removal; second is heard for both broadcasts.
		Assert.Equal(new[] { "first a1", "second a1", "second b2" }, heard);
	});

	/// <summary>
	/// Both states write to this log through their machine, so it records the order of every call.
	/// </summary>
	class Context { public List<string> log = new List<string>(); }
	class StateA : SKState<Context>
	{
		public override void begin() { _machine.context.log.Add("begin A"); }
		public override void update(float dt) { _machine.context.log.Add("update A " + dt); }
		public override void end() { _machine.context.log.Add("end A"); }
	}
	class StateB : SKState<Context>
	{
		public override void begin() { _machine.context.log.Add("begin B"); }
		public override void update(float dt) { _machine.context.log.Add("update B " + dt); }
		public override void end() { _machine.context.log.Add("end B"); }
	}

	[Fact]
	public void State_machine_ends_the_current_state_and_begins_one_instance_per_type()
	{
		var context = new Context();
		// Constructing the machine with StateA begins it at once, which gives the first log entry.
		var machine = new SKStateMachine<Context>(context, new StateA());
		machine.update(0.5f);
		var b = machine.changeState<StateB>();
		machine.update(1f);
		var a = machine.changeState<StateA>();
		// Each change ends the current state and begins the new one, and the same instance comes
		// back for a type every time.
		Assert.Same(b, machine.changeState<StateB>());
		Assert.Same(a, machine.changeState<StateA>());
		Assert.Equal(new[] { "begin A", "update A 0.5", "end A", "begin B", "update B 1", "end B", "begin A", "end A", "begin B", "end B", "begin A" }, context.log);
	}

	/// <summary>
	/// Each case gives the platform, the build name and the count of available systems, split on
	/// spaces because the body takes one string.
	/// </summary>
	[Theory]
	[InlineData("WindowsPlayer WindowsFree 1")]
	[InlineData("Android AndroidFree 2")]
	[InlineData("IPhonePlayer iOSFree 2")]
	[InlineData("NaCl ChromeFree 8")]
	[InlineData("WindowsWebPlayer WebFree 1")]
	public void Build_type_follows_the_platform(string data) => Fresh.Run(d =>
	{
		var p = d.Split(' ');
		new Run("--platform", p[0], "Main");
		Assert.Equal(p[1], GAME.GetBuildType().GetBuildName());
		Assert.Equal(int.Parse(p[2]), GAME.GetBuildType().GetAvailableSystems().Length);
	}, data);

	[Fact]
	public void Part_states_go_through_its_OFSM_into_DB_renderer_and_layer() => Fresh.Run(() =>
	{
		var run = new Run("Main");
		var part = GameObject.Find("Mandible");
		// Each change takes effect within a 0.1 second wait. Transparent sets the transparent
		// shader and alpha 0.2. Hidden turns the renderer off and moves the part to the
		// ignore-raycast layer. Solid undoes both.
		part.MakeTransparent();
		run.Do("wait 0.1");
		Assert.Equal(OState.Transparent, DB.GetObjectState(part.transform));
		Assert.Equal("Transparent/Diffuse", part.renderer.material.shader.name);
		Assert.Equal(0.2f, DB.GetObjectColor(part.transform).a);
		part.MakeHidden();
		run.Do("wait 0.1");
		Assert.Equal(OState.Hidden, DB.GetObjectState(part.transform));
		Assert.False(part.renderer.enabled);
		Assert.Equal(GAME.LayerCenter.Ignoreraycast, part.layer);
		part.MakeSolid();
		run.Do("wait 0.1");
		Assert.Equal(OState.Solid, DB.GetObjectState(part.transform));
		Assert.True(part.renderer.enabled);
		Assert.Equal(GAME.LayerCenter.Default, part.layer);
		Assert.Equal("Diffuse", part.renderer.material.shader.name);
		// The OFSM component is gone once the part is solid again.
		Assert.Null(part.GetComponent<OFSM>());
	});
}
