// Stand-in for the Messenger event helper the scripts broadcast with: a small working replacement written
// from the game's callers. Listeners are kept by message name; a broadcast nobody listens to does nothing.
using System;
using System.Collections.Generic;

public static class Messenger
{
	static Dictionary<string, Action> listeners = new Dictionary<string, Action>();

	public static void AddListener(string name, Action handler)
	{
		Action a;
		listeners.TryGetValue(name, out a);
		listeners[name] = a + handler;
	}

	public static void RemoveListener(string name, Action handler)
	{
		Action a;
		if (listeners.TryGetValue(name, out a))
			listeners[name] = a - handler;
	}

	public static void Broadcast(string name)
	{
		Action a;
		if (listeners.TryGetValue(name, out a) && a != null)
			a();
	}
}

public static class Messenger<T>
{
	static Dictionary<string, Action<T>> listeners = new Dictionary<string, Action<T>>();

	public static void AddListener(string name, Action<T> handler)
	{
		Action<T> a;
		listeners.TryGetValue(name, out a);
		listeners[name] = a + handler;
	}

	public static void RemoveListener(string name, Action<T> handler)
	{
		Action<T> a;
		if (listeners.TryGetValue(name, out a))
			listeners[name] = a - handler;
	}

	public static void Broadcast(string name, T arg)
	{
		Action<T> a;
		if (listeners.TryGetValue(name, out a) && a != null)
			a(arg);
	}
}
