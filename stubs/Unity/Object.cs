// Stand-in for the Unity engine (UnityEngine.Object): objects, Instantiate as a deep copy, Destroy at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int _nextId;
        readonly int _id = ++_nextId;
        internal bool destroyed;

        string _name;

        public virtual string name { get { return _name; } set { _name = value; } }

        public override string ToString() { return name; }

        public override bool Equals(object other) { return ReferenceEquals(this, other); }

        public override int GetHashCode() { return _id; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, false); }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Clone(original, parent, worldPositionStays);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object
        {
            var copy = (T)Clone(original, parent, false);
            GameObjectOf(copy).transform.position = position;
            return copy;
        }

        public static Object Instantiate(Object original) { return Clone(original, null, false); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            PlayerLoop.ScheduleDestroy(obj, Time.time + t);
        }

        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var root in PlayerLoop.Roots())
            {
                var c = root.GetComponentInChildren(type, false);
                if (c != null) return c;
            }
            return null;
        }

        static GameObject GameObjectOf(Object o)
        {
            return o as GameObject ?? (o as Component)?.gameObject;
        }

        // Copies the hierarchy of a GameObject (or of a component's GameObject), its components and their serialized
        // fields; references that point inside the original point inside the copy. Awake runs once it is all built.
        static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var sourceGo = GameObjectOf(original);
            if (sourceGo == null) return original;
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(sourceGo, map);
            copy.name = sourceGo.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            }
            var t = copy.transform;
            var lp = sourceGo.transform.localPosition;
            if (parent != null) t.SetParent(parent, worldPositionStays);
            else PlayerLoop.AddRoot(copy);
            t.localPosition = lp;
            PlayerLoop.Awaken(copy);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, false);
            go.activeSelf0 = source.activeSelf;
            map[source] = go;
            var st = source.transform;
            go.transform.localPosition = st.localPosition;
            go.transform.localScale = st.localScale;
            go.transform.localEulerAngles = st.localEulerAngles;
            map[st] = go.transform;
            foreach (var c in source.components)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(nc);
                map[c] = nc;
            }
            foreach (Transform child in st)
            {
                var cc = CopyTree(child.gameObject, map);
                cc.transform.SetParentRaw(go.transform);
            }
            return go;
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || f.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false)) continue;
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) yield return f;
                }
            }
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (var f in SerializedFields(from.GetType()))
            {
                var v = CopyValue(f.GetValue(from), f.FieldType, map);
                if (v != Skip) f.SetValue(to, v);
            }
        }

        static readonly object Skip = new object();

        static object CopyValue(object value, Type type, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            var vt = value.GetType();
            if (vt.IsPrimitive || vt.IsEnum || value is string || vt.IsValueType) return value;
            if (value is Delegate) return Skip;
            if (value is Events.UnityEventBase) return Activator.CreateInstance(vt);
            if (value is Array array)
            {
                var et = vt.GetElementType();
                var na = Array.CreateInstance(et, array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    var v = CopyValue(array.GetValue(i), et, map);
                    if (v != Skip) na.SetValue(v, i);
                }
                return na;
            }
            if (value is IList list && vt.IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(vt);
                var et = vt.GetGenericArguments()[0];
                foreach (var item in list)
                {
                    var v = CopyValue(item, et, map);
                    if (v != Skip) nl.Add(v);
                }
                return nl;
            }
            if (vt.IsDefined(typeof(SerializableAttribute), false) && !(value is IEnumerable))
            {
                var n = Activator.CreateInstance(vt, true);
                foreach (var f in vt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    var v = f.IsNotSerialized ? Skip : CopyValue(f.GetValue(value), f.FieldType, map);
                    if (v != Skip) f.SetValue(n, v);
                }
                return n;
            }
            return Skip;
        }
    }
}
