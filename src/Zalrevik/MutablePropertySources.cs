/*
 * Keeps an ordered list of property sources; list order sets lookup priority, since the resolver
 * takes the first non-null value. Adding a source that is already present moves it instead of
 * duplicating it. Name lookups return the first source whose name matches.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Zalrevik
{
    public class MutablePropertySources : PropertySources
    {

        private readonly IList<PropertySource> _propertySourceList = new List<PropertySource>();

        public void AddFirst(PropertySource propertySource)
        {
            // Remove compares with the list's equality, so re-adding the same instance moves it:
            // with [A, B], AddFirst(B) gives [B, A].
            RemoveIfPresent(propertySource);
            _propertySourceList.Insert(0, propertySource);
        }

        public void AddLast(PropertySource propertySource)
        {
            RemoveIfPresent(propertySource);
            _propertySourceList.Add(propertySource);
        }

        private void RemoveIfPresent(PropertySource propertySource)
        {
            _propertySourceList.Remove(propertySource);
        }

        public IEnumerator<PropertySource> GetEnumerator()
        {
            return _propertySourceList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public Boolean Contains(String name)
        {
            return IndexOf(name) > -1;
        }

        public PropertySource Get(String name)
        {
            int idx = IndexOf(name);
            if (idx == -1)
            {
                return null;
            }
            return _propertySourceList[idx];
        }

        /// <summary>
        /// Linear scan from the front, comparing names with NullSafeEquals. Contains and Get both
        /// rely on the -1 result when no name matches.
        /// </summary>
        private int IndexOf(String name)
        {
            int idx = -1;
            foreach (PropertySource propertySource in _propertySourceList)
            {
                idx += 1;
                if (ObjectUtils.NullSafeEquals(name, propertySource.Name))
                {
                    return idx;
                }
            }

            return -1;
        }
    }
}
