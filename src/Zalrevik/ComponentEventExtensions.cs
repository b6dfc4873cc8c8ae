/*
 * Adds and removes listeners on a component's EventTrigger, grouped by event type. When adding, an
 * EventTrigger is created on the component's GameObject if none exists. Both methods use the first
 * entry whose eventID matches. Listeners for one type therefore collect in a single entry, and
 * removal looks for a listener where AddListener put it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Zalrevik
{

    public static class ComponentEventExtensions
    {
        public static void AddListener(this Component obj, EventTriggerType eventTriggerType, UnityAction<BaseEventData> listener)
        {
            EventTrigger trigger = obj.GetComponent<EventTrigger>() ;
            if (trigger == null)
            {
                trigger = obj.gameObject.AddComponent<EventTrigger>();
            }

            var triggerEvents = trigger.triggers;
            if (triggerEvents == null)
            {
                triggerEvents = new List<EventTrigger.Entry>();
            }
            // A fresh entry is only used when the search below finds no entry of this type;
            // otherwise the found entry replaces it.
            var e = new EventTrigger.Entry();
            bool hasExsit = false;
            // When several entries share the event type, the first one gets the listener, as
            // RemoveListener expects.
            for (int i = 0; i < triggerEvents.Count; i++)
            {
                if (triggerEvents[i].eventID == eventTriggerType)
                {
                    e = triggerEvents[i];
                    hasExsit = true;
                    break;
                }
            }
            // Setting eventID changes nothing on a found entry but is required for a new one.
            e.eventID = eventTriggerType;
            e.callback.AddListener(listener);
            // Only a new entry is appended, so repeated calls for one type never create a second
            // entry of that type.
            if (!hasExsit)
                trigger.triggers.Add(e);
        }

        /// <summary>
        /// Removes only from the first entry with the event type, where AddListener puts it.
        /// </summary>
        public static void RemoveListener(this Component obj, EventTriggerType eventTriggerType, UnityAction<BaseEventData> listener)
        {
            EventTrigger trigger = obj.GetComponent<EventTrigger>();
            if (trigger == null)
            {
                // With no EventTrigger there is no entry to remove from, so the call does nothing.
                return;
            }
            var triggerEvents = trigger.triggers;
            if (triggerEvents == null)
            {
                return;
            }
            EventTrigger.Entry e = null;
            for (int i = 0; i < triggerEvents.Count; i++)
            {
                if (triggerEvents[i].eventID == eventTriggerType)
                {
                    e = triggerEvents[i];
                    break;
                }
            }
            // When no entry has this type, the trigger is left unchanged.
            if (e != null)
                e.callback.RemoveListener(listener);
        }
    }
}
