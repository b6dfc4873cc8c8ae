using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Zalrevik
{
    /// <summary>
    /// The process-wide settings: a StandardEnvironment built on first use from the text assets
    /// Config/application-{profile} (one per active profile, optional) and Config/application.
    /// </summary>
    public static class Env
    {
        public static string[] activeProfiles;

        private static IEnvironment _sharedInstance;

        public static IEnvironment sharedInstance
        {
            get { return _sharedInstance ?? (_sharedInstance = CreateEnvironment()); }
        }

        private static StandardEnvironment CreateEnvironment()
        {
            var env = new StandardEnvironment();
            env.SetActiveProfiles(activeProfiles);
            // Sources added first win, so each profile's own file comes before the common one.
            foreach (string profile in activeProfiles)
            {
                AddPropertySource(env, "Config/application-" + profile);
            }
            AddPropertySource(env, "Config/application");
            return env;
        }

        /// <summary>
        /// Reads "key=value" lines; blank lines and lines starting with '#' are skipped.
        /// </summary>
        private static void AddPropertySource(StandardEnvironment env, string location)
        {
            var textAsset = Resources.Load<TextAsset>(location);
            if (textAsset == null)
            {
                return;
            }
            var map = new Dictionary<string, string>();
            foreach (string rawLine in textAsset.text.Split('\n'))
            {
                string line = rawLine.Trim();
                int idx = line.IndexOf('=');
                if (line.StartsWith("#") || idx < 0)
                {
                    continue;
                }
                map[line.Substring(0, idx).Trim()] = line.Substring(idx + 1).Trim();
            }
            env.propertySources.AddLast(new MapPropertySource(location, map));
            Debug.LogFormat("[Env] {0}: {1} properties", location, map.Count);
        }

        /// <summary>
        /// Creates a T and sets each [Value("key")] property and field that has a value.
        /// </summary>
        public static T GetProperties<T>() where T : new()
        {
            T target = new T();
            foreach (MemberInfo member in typeof(T).GetMembers())
            {
                var valueAttr = member.GetCustomAttribute<ValueAttribute>();
                string value = valueAttr != null ? sharedInstance[valueAttr.Key] : null;
                if (value == null)
                {
                    continue;
                }
                if (member is PropertyInfo property)
                {
                    property.SetValue(target, ConvertUtils.ConvertTo(value, property.PropertyType));
                }
                else if (member is FieldInfo field)
                {
                    field.SetValue(target, ConvertUtils.ConvertTo(value, field.FieldType));
                }
            }
            return target;
        }
    }
}
