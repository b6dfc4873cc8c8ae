/*
 * Caches view objects by key and builds missing ones from registered definitions. GetView returns
 * a live cached view if there is one. Otherwise it finds the key's definition, reuses a component
 * of that type anywhere under the context view, or instantiates the definition's prefab, and then
 * caches whatever it got. CheckView reads only the cache and never creates anything.
 */
using System.Collections.Generic;
using strange.extensions.context.api;
using UnityEngine;

public class ViewFactory : ViewRegistry {
    [Inject(ContextKeys.CONTEXT_VIEW)]
    public GameObject contextView { get; set; }

    readonly IDictionary<object, object> _views = new Dictionary<object, object>();
    readonly IDictionary<object, ViewDefinition> _viewDefs = new Dictionary<object, ViewDefinition>();

    public void AddView(object name, object view) {
        _views[name] = view;
    }

    public void RemoveView(object name) {
        _views.Remove(name);
    }

    public object GetView(object name) {
        object view = getViewInBeans(name);
        if (view == null) {
            var viewDefinition = GetViewDef(name);
            // An unregistered key logs a warning and returns null without caching anything.
            if (viewDefinition == null) {
                Debug.LogWarning($"Not found {nameof(ViewDefinition)} {name}");
                return null;
            }

            view = FindViewByContextView(viewDefinition.type);
            if (view == null) {
                view = CreateViewWithPrefab(viewDefinition);
            }

            // A failed lookup or creation is not cached, so the next GetView for the key tries
            // again.
            if (view != null) {
                AddView(name, view);
            }
        }

        return view;
    }

    public object CheckView(object name) {
        return getViewInBeans(name);
    }

    object FindViewByContextView(System.Type viewType) {
        if (viewType == null) {
            return null;
        }

        Component component = null;
        if (contextView != null) {
            // The true argument includes inactive children, so a hidden panel already in the scene
            // is reused instead of instantiating a copy.
            component = contextView.GetComponentInChildren(viewType, true);
        }

        if (component != null) {
            return component;
        }

        return null;
    }

    public object CreateViewWithPrefab(ViewDefinition viewDefinition) {
        GameObject prefab = null;
        // A prefab object set on the definition takes precedence over its Resources path.
        if (viewDefinition.prefabObject != null) {
            prefab = viewDefinition.prefabObject;
        } else if (viewDefinition.prefabLocation != null) {
            prefab = Resources.Load<GameObject>(viewDefinition.prefabLocation);
        }

        if (prefab == null) {
            Debug.LogWarningFormat("Cant create Prefab for view: {0}.", viewDefinition.name);
            return null;
        }

        var instance = GameObject.Instantiate(prefab);
        // GetComponent searches only the instance's root object, not its children.
        return instance.GetComponent(viewDefinition.type);
    }

    object getViewInBeans(object name) {
        if (name == null) {
            return null;
        }

        var view = _views.ContainsKey(name) ? _views[name] : null;
        // A view destroyed since it was cached (the guide destroys itself) is made anew.
        if (view == null || view is Object unityObject && unityObject == null) {
            return null;
        }

        return view;
    }

    public ViewDefinition GetViewDef(object name) {
        // Returns null for an unknown key, but a null name makes ContainsKey throw.
        return _viewDefs.ContainsKey(name) ? _viewDefs[name] : null;
    }

    public void AddViewDef(object name, System.Type type) {
        AddViewDef(name, type, null);
    }

    public void AddViewDef(object name, System.Type type, object prefabOrLocation) {
        var viewDef = new ViewDefinition() {
            name = name,
            type = type,
            prefab = prefabOrLocation
        };

        // The indexer overwrites any earlier definition registered under the same name.
        _viewDefs[name] = viewDef;
    }
}
