/*
 * Base for a named source of properties. It holds a name and an underlying object, both set once
 * at construction, and leaves value lookup to subclasses.
 */
using System;

namespace Zalrevik
{
    public abstract class PropertySource
    {
        private readonly String _name;
        private readonly Object _source;

        public PropertySource(String name, Object source)
        {
            _name = name;
            _source = source;
        }

        public String Name { get { return _name; } }

        public Object Source { get { return _source; } }

        /// <summary>
        /// A property stored with a null value counts as absent.
        /// </summary>
        public Boolean ContainsProperty(String name) { return GetProperty(name) != null; }

        public abstract Object GetProperty(String name);
    }
}
