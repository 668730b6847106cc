using System;
using System.Collections.Generic;

public enum CustomEventType
{
	OnShowPaoPao,
	OnShowCloud
}

/// <summary>
/// Listeners get the sender's arguments as object[].
/// </summary>
public static class EventManager
{
	static Dictionary<CustomEventType, List<Action<object[]>>> listeners = new Dictionary<CustomEventType, List<Action<object[]>>>();
	
	public static void AddEventListener(CustomEventType type, Action<object[]> listener)
	{
		List<Action<object[]>> list;
		if (!listeners.TryGetValue(type, out list))
		{
			list = new List<Action<object[]>>();
			listeners[type] = list;
		}
		list.Add(listener);
	}
	
	public static void RemoveEventListener(CustomEventType type, Action<object[]> listener)
	{
		List<Action<object[]>> list;
		if (listeners.TryGetValue(type, out list))
			list.Remove(listener);
	}
	
	public static void SendEvent(CustomEventType type, params object[] args)
	{
		List<Action<object[]>> list;
		if (!listeners.TryGetValue(type, out list))
			return;
		
		// A copy, so listeners may add or remove listeners while they are called.
		foreach (Action<object[]> listener in list.ToArray())
			listener(args);
	}
}
