using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sends each dispatched event to the listeners registered for its type, by SendMessage.
/// </summary>
public class EventManager : MonoBehaviour
{
	private List<EventListener> listeners = new List<EventListener>();

	public void AddEventListener(string name, GameObject listener, string function)
	{
		EventListener eventListener = new EventListener();
		eventListener.name = name;
		eventListener.listener = listener;
		eventListener.function = function;
		listeners.Add(eventListener);
	}

	public void DispatchEvent(GameEvent gameEvent)
	{
		foreach (EventListener eventListener in listeners.ToArray())
		{
			if (eventListener.name == gameEvent.type)
				eventListener.listener.SendMessage(eventListener.function, gameEvent);
		}
	}
}
