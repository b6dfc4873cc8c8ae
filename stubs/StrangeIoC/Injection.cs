// Replacement for StrangeIoC's injection binder, written from its callers: Bind<T>().To<U>() / ToValue(v) /
// ToSingleton(), GetInstance<T>([name]); [Inject] and [Inject(name)] properties and fields, then [PostConstruct].
using System;
using System.Collections.Generic;
using System.Reflection;

namespace strange.extensions.injector.impl
{
    public class InjectionBinding
    {
        internal Type type;
        internal object value;
        internal bool singleton, hasValue, injected;
        internal object name;

        public InjectionBinding To<T>()
        {
            type = typeof(T);
            return this;
        }

        public InjectionBinding ToValue(object o)
        {
            value = o ?? throw new ArgumentNullException(nameof(o), "Binding to a null value");
            hasValue = true;
            return this;
        }

        public InjectionBinding ToSingleton()
        {
            singleton = true;
            return this;
        }

        public InjectionBinding ToName(object key)
        {
            name = key;
            return this;
        }
    }

    public class InjectionBinder
    {
        readonly List<KeyValuePair<Type, InjectionBinding>> _bindings = new List<KeyValuePair<Type, InjectionBinding>>();

        // A later binding of the same type (and name) replaces the earlier one.
        public InjectionBinding Bind<T>()
        {
            var binding = new InjectionBinding { type = typeof(T) };
            _bindings.Add(new KeyValuePair<Type, InjectionBinding>(typeof(T), binding));
            return binding;
        }

        InjectionBinding Find(Type type, object name)
        {
            for (int i = _bindings.Count - 1; i >= 0; i--)
            {
                var pair = _bindings[i];
                if (pair.Key == type && Equals(pair.Value.name, name)) return pair.Value;
            }
            return null;
        }

        public T GetInstance<T>() { return (T)GetInstance(typeof(T), null); }

        public T GetInstance<T>(object name) { return (T)GetInstance(typeof(T), name); }

        public object GetInstance(Type type, object name)
        {
            var binding = Find(type, name) ?? throw new InvalidOperationException("No binding for " + type.Name + (name == null ? "" : " named " + name));
            if (binding.hasValue)
            {
                if (!binding.injected)
                {
                    // A value was made by hand: its members are injected, its setup is its maker's.
                    binding.injected = true;
                    // Only the members are filled here; StrangeIoC's injector also runs the
                    // value's [PostConstruct] methods when it injects a value binding on first
                    // fetch.
                    InjectMembers(binding.value, null);
                }
                return binding.value;
            }
            // Always made through the parameterless constructor; StrangeIoC can instead inject the
            // constructor's parameters from its bindings.
            var instance = Activator.CreateInstance(binding.type, true);
            if (binding.singleton)
            {
                binding.value = instance;
                binding.hasValue = binding.injected = true;
            }
            Inject(instance, null);
            return instance;
        }

        // Fills the [Inject] members; `given` answers by type first (a mediator's view).
        public void Inject(object target, IDictionary<Type, object> given)
        {
            InjectMembers(target, given);
            // The [PostConstruct] methods run in whatever order reflection lists them; StrangeIoC
            // sorts them by the priority given to the attribute.
            foreach (var method in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (method.IsDefined(typeof(PostConstructAttribute), true)) method.Invoke(target, null);
            }
        }

        void InjectMembers(object target, IDictionary<Type, object> given)
        {
            for (var t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (var member in t.GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var attr = member.GetCustomAttribute<InjectAttribute>();
                    if (attr == null) continue;
                    var property = member as PropertyInfo;
                    var field = member as FieldInfo;
                    var type = property?.PropertyType ?? field?.FieldType;
                    if (type == null) continue;
                    object value = given != null && attr.name == null && given.TryGetValue(type, out var v) ? v : GetInstance(type, attr.name);
                    if (property != null) property.SetValue(target, value);
                    else field.SetValue(target, value);
                }
            }
        }
    }
}
