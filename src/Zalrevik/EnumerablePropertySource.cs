using System;

namespace Zalrevik
{
    /// <summary>
    /// Property source that can list all of its property names.
    /// </summary>
    public abstract class EnumerablePropertySource : PropertySource
    {
        public EnumerablePropertySource(String name, Object source) : base(name, source) { }

        public abstract String[] GetPropertyNames();
    }
}
