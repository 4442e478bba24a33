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

/// <summary>
/// Named broadcasts without arguments: every listener added under the name is called; a
/// broadcast nobody listens to does nothing.
/// </summary>
public static class Messenger
{
	static readonly Dictionary<string, Callback> table = new Dictionary<string, Callback>();

	public static void AddListener(string eventType, Callback handler)
	{
		Callback d;
		table.TryGetValue(eventType, out d);
		table[eventType] = d + handler;
	}

	public static void RemoveListener(string eventType, Callback handler)
	{
		Callback d;
		if (table.TryGetValue(eventType, out d)) table[eventType] = d - handler;
	}

	public static void Broadcast(string eventType)
	{
		Callback d;
		if (table.TryGetValue(eventType, out d) && d != null) d();
	}
}

/// <summary>Named broadcasts with one argument.</summary>
public static class Messenger<T>
{
	static readonly Dictionary<string, Callback<T>> table = new Dictionary<string, Callback<T>>();

	public static void AddListener(string eventType, Callback<T> handler)
	{
		Callback<T> d;
		table.TryGetValue(eventType, out d);
		table[eventType] = d + handler;
	}

	public static void RemoveListener(string eventType, Callback<T> handler)
	{
		Callback<T> d;
		if (table.TryGetValue(eventType, out d)) table[eventType] = d - handler;
	}

	public static void Broadcast(string eventType, T arg1)
	{
		Callback<T> d;
		if (table.TryGetValue(eventType, out d) && d != null) d(arg1);
	}
}

/// <summary>Named broadcasts with two arguments.</summary>
public static class Messenger<T, U>
{
	static readonly Dictionary<string, Callback<T, U>> table = new Dictionary<string, Callback<T, U>>();

	public static void AddListener(string eventType, Callback<T, U> handler)
	{
		Callback<T, U> d;
		table.TryGetValue(eventType, out d);
		table[eventType] = d + handler;
	}

	public static void RemoveListener(string eventType, Callback<T, U> handler)
	{
		Callback<T, U> d;
		if (table.TryGetValue(eventType, out d)) table[eventType] = d - handler;
	}

	public static void Broadcast(string eventType, T arg1, U arg2)
	{
		Callback<T, U> d;
		if (table.TryGetValue(eventType, out d) && d != null) d(arg1, arg2);
	}
}
