using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs a test body in a new run of the program: the game, the engine stand-in, the player and
/// these tests load afresh into a context of their own, so no static state of an earlier run is
/// left. The body must be a lambda that captures nothing.
/// </summary>
static class Fresh
{
	static readonly string[] Own = { "Game", "UnityEngine", "Player", "Tests" };

	public static void Run(Action body) { Invoke(body, null); }

	/// <summary>The same with an argument of the test's data.</summary>
	public static void Run(Action<string> body, string argument) { Invoke(body, new object[] { argument }); }

	static void Invoke(Delegate body, object[] arguments)
	{
		var context = new Context();
		var method = body.Method;
		var type = context.LoadFromAssemblyPath(typeof(Fresh).Assembly.Location).GetType(method.DeclaringType.FullName);
		var m = type.GetMethod(method.Name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		object target = m.IsStatic ? null : type.GetField("<>9", BindingFlags.Static | BindingFlags.Public)?.GetValue(null) ?? Activator.CreateInstance(type);
		try { m.Invoke(target, arguments); }
		catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		finally { context.Unload(); }
	}

	sealed class Context : AssemblyLoadContext
	{
		public Context() : base(isCollectible: true) { }

		protected override Assembly Load(AssemblyName name)
		{
			return Own.Contains(name.Name) ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
		}
	}
}

/// <summary>A run of the program through its player, with a preferences file of its own.</summary>
sealed class Run
{
	public readonly StringWriter Out = new StringWriter();
	public readonly Player Player;
	public readonly string Prefs;

	public Run(params string[] args)
	{
		Prefs = args.Contains("--prefs") ? args[Array.IndexOf(args, "--prefs") + 1] : Path.GetTempFileName();
		Player = new Player(args.Contains("--prefs") ? args : args.Concat(new[] { "--prefs", Prefs }).ToArray(), Out);
	}

	/// <summary>Runs the commands; returns what they printed.</summary>
	public string Do(params string[] commands)
	{
		int start = Out.GetStringBuilder().Length;
		foreach (var c in commands) Player.Execute(c);
		return Out.ToString().Substring(start);
	}

	public string Look() { return Do("look"); }

	/// <summary>The printed lines that start with the given text.</summary>
	public static string[] Lines(string text, string start)
	{
		return text.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.StartsWith(start)).ToArray();
	}
}
