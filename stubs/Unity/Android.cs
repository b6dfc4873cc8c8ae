// Stand-in for Unity's Android Java bridge on a player with no Java runtime: calls answer their type's default and log
// that no bridge is here, except, on Android, for a Java class that has a C# stand-in marked
// [AndroidJavaStandIn("java.class.Name")].
using System;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AndroidJavaStandIn : Attribute
    {
        public AndroidJavaStandIn(string className) { this.className = className; }

        public string className { get; private set; }
    }

    public class AndroidJavaObject : IDisposable
    {
        readonly string _className;
        readonly object _standIn;

        public AndroidJavaObject(string className, params object[] args)
        {
            _className = className;
            var type = Application.platform == RuntimePlatform.Android ? FindStandIn(className) : null;
            if (type != null) _standIn = Activator.CreateInstance(type, args);
            else Debug.LogWarningFormat("[AndroidJavaObject] no Java runtime here for {0}", className);
        }

        static Type FindStandIn(string className)
        {
            foreach (var type in typeof(AndroidJavaStandIn).Assembly.GetTypes())
            {
                var attr = type.GetCustomAttribute<AndroidJavaStandIn>();
                if (attr != null && attr.className == className) return type;
            }
            return null;
        }

        object Answer(string member, object[] args)
        {
            if (_standIn == null)
            {
                Debug.LogWarningFormat("[AndroidJavaObject] no Java runtime here: {0}.{1}", _className, member);
                return null;
            }
            return _standIn.GetType().GetMethod(member).Invoke(_standIn, args);
        }

        static T As<T>(object value) { return value is T t ? t : default(T); }

        public void Call(string methodName, params object[] args) { Answer(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return As<T>(Answer(methodName, args)); }
        public void CallStatic(string methodName, params object[] args) { Answer(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return As<T>(Answer(methodName, args)); }
        public T Get<T>(string fieldName) { return As<T>(Answer(fieldName, null)); }
        public T GetStatic<T>(string fieldName) { return As<T>(Answer(fieldName, null)); }

        /// <summary>
        /// This does nothing, whereas Unity's Dispose releases the Java object's reference.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }

        // What the Java side calls: the C# method of that name, run here on the caller's thread.
        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, args);
            // The method's return value is dropped and null is returned, unlike Unity, which hands
            // the method's result back to the Java side.
            return null;
        }
    }
}
