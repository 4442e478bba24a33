using System.Collections.Generic;

/// <summary>
/// Callback delegate types taking zero to three typed arguments, plus a two-value MessengerMode
/// enum.
/// </summary>
public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);
public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);

public enum MessengerMode
{
	DONT_REQUIRE_LISTENER,
	REQUIRE_LISTENER,
}

/// <summary>The listeners added under each name, for one callback type.</summary>
static class Listeners<D> where D : System.Delegate
{
	static readonly Dictionary<string, D> table = new Dictionary<string, D>();

	public static void Add(string eventType, D handler)
	{
		D d;
		table.TryGetValue(eventType, out d);
		table[eventType] = (D)System.Delegate.Combine(d, handler);
	}

	public static void Remove(string eventType, D handler)
	{
		D d;
		if (table.TryGetValue(eventType, out d)) table[eventType] = (D)System.Delegate.Remove(d, handler);
	}

	/// <summary>Every listener of the name as one delegate, or null.</summary>
	public static D Get(string eventType)
	{
		D d;
		table.TryGetValue(eventType, out d);
		return d;
	}
}

/// <summary>
/// Named broadcasts without arguments: every listener added under the name is called; a
/// broadcast nobody listens to does nothing.
/// </summary>
public static class Messenger
{
	public static void AddListener(string eventType, Callback handler) { Listeners<Callback>.Add(eventType, handler); }
	public static void RemoveListener(string eventType, Callback handler) { Listeners<Callback>.Remove(eventType, handler); }
	public static void Broadcast(string eventType) { Listeners<Callback>.Get(eventType)?.Invoke(); }
}

/// <summary>Named broadcasts with one argument.</summary>
public static class Messenger<T>
{
	public static void AddListener(string eventType, Callback<T> handler) { Listeners<Callback<T>>.Add(eventType, handler); }
	public static void RemoveListener(string eventType, Callback<T> handler) { Listeners<Callback<T>>.Remove(eventType, handler); }
	public static void Broadcast(string eventType, T arg1) { Listeners<Callback<T>>.Get(eventType)?.Invoke(arg1); }
}

/// <summary>Named broadcasts with two arguments.</summary>
public static class Messenger<T, U>
{
	public static void AddListener(string eventType, Callback<T, U> handler) { Listeners<Callback<T, U>>.Add(eventType, handler); }
	public static void RemoveListener(string eventType, Callback<T, U> handler) { Listeners<Callback<T, U>>.Remove(eventType, handler); }
	public static void Broadcast(string eventType, T arg1, U arg2) { Listeners<Callback<T, U>>.Get(eventType)?.Invoke(arg1, arg2); }
}
