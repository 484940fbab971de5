using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// The game's message board: components listen to an EventsInGame value and are called, in the order
/// they started listening, whenever it is triggered.
/// </summary>
public static class EventManager
{
	private static readonly Dictionary<EventsInGame, UnityEvent> eventDictionary = new Dictionary<EventsInGame, UnityEvent>();

	public static void StartListening(EventsInGame eventName, UnityAction listener)
	{
		UnityEvent thisEvent;
		if (!eventDictionary.TryGetValue(eventName, out thisEvent))
		{
			thisEvent = new UnityEvent();
			eventDictionary.Add(eventName, thisEvent);
		}
		thisEvent.AddListener(listener);
	}

	public static void StopListening(EventsInGame eventName, UnityAction listener)
	{
		UnityEvent thisEvent;
		if (eventDictionary.TryGetValue(eventName, out thisEvent))
		{
			thisEvent.RemoveListener(listener);
		}
	}

	public static void TriggerEvent(EventsInGame eventName)
	{
		UnityEvent thisEvent;
		if (eventDictionary.TryGetValue(eventName, out thisEvent))
		{
			thisEvent.Invoke();
		}
	}
}
