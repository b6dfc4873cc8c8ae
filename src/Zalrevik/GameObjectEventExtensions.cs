/*
 * Adds and removes listeners on a GameObject's EventTrigger, grouped by event type. Adding
 * attaches an EventTrigger directly to the GameObject when it has none. Both directions search for
 * the first entry whose eventID equals the given type. Each event type thus keeps its listeners in
 * one shared entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Zalrevik
{

    public static class GameObjectEventExtensions
    {
        public static void AddListener(this GameObject obj, EventTriggerType eventTriggerType, UnityAction<BaseEventData> listener)
        {
            EventTrigger trigger = obj.GetComponent<EventTrigger>() ;
            if (trigger == null)
            {
                // The trigger is created only when adding; RemoveListener never creates one.
                trigger = obj.AddComponent<EventTrigger>();
            }

            var triggerEvents = trigger.triggers;
            if (triggerEvents == null)
            {
                triggerEvents = new List<EventTrigger.Entry>();
            }
            // This new entry is discarded if the loop below finds an existing entry of the same
            // type.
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
            // Needed for a new entry; on an existing entry it rewrites the same value.
            e.eventID = eventTriggerType;
            e.callback.AddListener(listener);
            // The new entry is appended only when no entry of this type was found, so repeated
            // calls keep one entry for each type.
            if (!hasExsit)
                trigger.triggers.Add(e);
        }

        /// <summary>
        /// Removes only from the first entry of this type, where AddListener puts it; nothing
        /// happens when there is no trigger or matching entry.
        /// </summary>
        public static void RemoveListener(this GameObject obj, EventTriggerType eventTriggerType, UnityAction<BaseEventData> listener)
        {
            EventTrigger trigger = obj.GetComponent<EventTrigger>();
            if (trigger == null)
            {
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
            // Removal touches only the matched entry's callback; entries are never deleted, even
            // when they end up with no listeners.
            if (e != null)
                e.callback.RemoveListener(listener);
        }
    }
}
