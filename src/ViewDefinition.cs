/*
 * Describes a view by name and type, with a prefab that is either a resource path string or a
 * GameObject. Each getter returns the prefab when it holds that form and null when it holds the
 * other.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

public class ViewDefinition
{
    public object name;
    public System.Type type;
    public object prefab;

    public string prefabLocation
    {
        get
        {
            if (prefab is string str)
            {
                return str;
            }
            return null;
        }
    }

    public GameObject prefabObject
    {
        get
        {
            if (prefab is GameObject go)
            {
                return go;
            }
            return null;
        }
    }
}
