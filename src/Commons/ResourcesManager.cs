/*
 * Wraps Unity Resources: it loads an asset by path, or loads a prefab, instantiates it under a
 * parent, and sets world position zero and unit local scale.
 */
using UnityEngine;
using Object = UnityEngine.Object;

namespace Commons
{
    public class ResourcesManager
    {
        public T LoadResource<T>(string path) where T : Object
        {
            return Resources.Load<T>(path);
        }

        public GameObject InsitiateGameObject(Transform parent, string path)
        {
            var resource = Resources.Load(path) as GameObject;
            resource = Object.Instantiate(resource, parent);
            resource.transform.position = Vector3.zero;
            resource.transform.localScale = Vector3.one;
            return resource;
        }
    }
}
