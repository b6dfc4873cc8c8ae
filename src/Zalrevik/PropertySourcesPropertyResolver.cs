/*
 * Resolves a key by asking each property source in enumeration order. The first non-null value is
 * converted to the requested type through ConvertUtils.
 */
using System;

namespace Zalrevik
{
    public class PropertySourcesPropertyResolver
    {
        private readonly PropertySources _propertySources;

        public PropertySourcesPropertyResolver(PropertySources propertySources)
        {
            _propertySources = propertySources;
        }

        public String GetProperty(String key)
        {
            return GetPropertyAs<String>(key);
        }

        public T GetProperty<T>(String key)
        {
            return GetPropertyAs<T>(key);
        }

        private T GetPropertyAs<T>(string key)
        {
            // A null source collection, or a key that no source holds, yields default(T): null for
            // strings, 0 for int.
            if (_propertySources != null)
            {
                foreach (PropertySource propertySource in _propertySources)
                {
                    Object value = propertySource.GetProperty(key);
                    // Earlier sources win: when the first and second sources both hold the key,
                    // only the first one's value is converted.
                    if (value != null)
                    {
                        return ConvertUtils.ConvertTo<T>(value);
                    }
                }
            }
            return default(T);
        }
    }
}
