using UnityEngine;

// Represents a single event listener.
class EventListener
{
    /// <summary>
    /// name is the event key; function is held as a method name string.
    /// </summary>
    public string name;
    public GameObject listener;
    public string function;
}
