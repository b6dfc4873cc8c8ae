/*
 * Serves properties from a non-generic dictionary. A lookup returns the stored value, and a
 * missing key gives null. Property names are the dictionary keys converted to strings.
 */
using System;
using System.Collections;

namespace Zalrevik
{
    public class MapPropertySource : EnumerablePropertySource
    {
        public MapPropertySource(String name, IDictionary source) : base(name, source) { }

        public override Object GetProperty(String name)
        {
            IDictionary dict = (IDictionary)Source;
            // A key mapped to null reads the same as a missing key.
            if (dict.Contains(name))
            {
                return dict[name];
            }
            return null;
        }

        public override String[] GetPropertyNames()
        {
            return (String[])CollectionUtils.ToArray(((IDictionary)Source).Keys, typeof(String));
        }
    }
}
