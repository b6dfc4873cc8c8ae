/*
 * Holds an ordered, mutable set of property sources and answers key lookups through a resolver
 * built over that same set, so sources added later through propertySources are seen by every
 * lookup. It also keeps a de-duplicated list of active profile names.
 */
using System;
using System.Collections.Generic;

namespace Zalrevik
{
    public abstract class AbstractEnvironment : IEnvironment
    {
        private readonly MutablePropertySources _propertySources;
        private readonly PropertySourcesPropertyResolver _propertyResolver;
        private readonly IList<String> _activeProfiles = new List<String>();

        public AbstractEnvironment()
        {
            _propertySources = new MutablePropertySources();
            // The resolver stores a reference to this MutablePropertySources instance, so later
            // AddFirst or AddLast calls change what lookups return.
            _propertyResolver = new PropertySourcesPropertyResolver(_propertySources);
        }

        public MutablePropertySources propertySources { get { return _propertySources; } }

        public void SetActiveProfiles(params String[] profiles)
        {
            // Replaces rather than appends; duplicates keep their first position, e.g. ("dev",
            // "qa", "dev") gives [dev, qa].
            _activeProfiles.Clear();
            foreach (String profile in profiles)
            {
                if (!_activeProfiles.Contains(profile))
                {
                    _activeProfiles.Add(profile);
                }
            }
        }

        /// <summary>
        /// ToArray builds a new array on each read, so changing the result leaves the stored
        /// profiles untouched.
        /// </summary>
        public String[] ActiveProfiles { get { return CollectionUtils.ToArray<String>(_activeProfiles); } }


        /// <summary>
        /// A key that no source holds gives null.
        /// </summary>
        public String this[String key] { get { return _propertyResolver.GetProperty(key); } }

        public String GetProperty(String key) { return _propertyResolver.GetProperty(key); }

        public T GetProperty<T>(String key) { return _propertyResolver.GetProperty<T>(key); }
    }
}
