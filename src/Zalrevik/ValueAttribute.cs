using System;

namespace Zalrevik
{
    /// <summary>
    /// Binds a property or field to a settings key; filled by Env.GetProperties.
    /// </summary>
    public class ValueAttribute : Attribute
    {
        public ValueAttribute(string key)
        {
            Key = key;
        }

        public string Key { get; private set; }
    }
}
