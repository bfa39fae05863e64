/*
 * Provides a string-keyed event hub held by one component in the scene. The static instance
 * property finds that component on first use and creates its dictionary. StartListening adds a
 * listener under a name and creates the UnityEvent the first time. StopListening removes a
 * listener, and TriggerEvent runs a named event's listeners one frame later through a coroutine on
 * the same object. Triggering a name that was never registered does nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

public class EventManager : MonoBehaviour
{
    private Dictionary<string, UnityEvent> eventDictionary;

    private static EventManager eventManager;

    public static EventManager instance
    {
        get
        {
            // Unity's overloaded bool test also treats a destroyed component as missing, so the
            // scene is searched again after it is destroyed.
            if (!eventManager)
            {
                eventManager = FindObjectOfType(typeof(EventManager)) as EventManager;

                if (!eventManager)
                {
                    Debug.LogError("There needs to be one active EventManger script on a GameObject in your scene.");
                }
                else
                {
                    // Init only creates the dictionary if it is null, so repeated lookups keep the
                    // listeners already registered.
                    eventManager.Init();
                }
            }

            return eventManager;
        }
    }

    void Init()
    {
        if (eventDictionary == null)
        {
            eventDictionary = new Dictionary<string, UnityEvent>();
        }
    }

    public static void StartListening(string eventName, UnityAction listener)
    {
        UnityEvent thisEvent = null;
        if (instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.AddListener(listener);
        }
        else
        {
            thisEvent = new UnityEvent();
            thisEvent.AddListener(listener);
            instance.eventDictionary.Add(eventName, thisEvent);
        }
    }

    public static void StopListening(string eventName, UnityAction listener)
    {
        // Returns early if no instance has been found yet, so stopping a listener does not trigger
        // a scene search.
        if (eventManager == null) return;
        UnityEvent thisEvent = null;
        if (instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.RemoveListener(listener);
        }
    }

    IEnumerator InvokeNextFrame(UnityEvent ev)
    {
        // Wait a single frame so any changes made by the events system alone do not break enumerators
        yield return null;
        ev.Invoke();
    }

    public static void TriggerEvent(string eventName)
    {
        UnityEvent thisEvent = null;
        if (instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            // Starts the coroutine by name on the found instance, which delays the invoke by one
            // frame.
            instance.StartCoroutine("InvokeNextFrame", thisEvent);
        }
    }
}
