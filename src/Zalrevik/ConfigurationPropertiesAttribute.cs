using System;

namespace Zalrevik
{
    /// <summary>
    /// Marks a class whose [Value] members are bound from the settings.
    /// </summary>
    public class ConfigurationPropertiesAttribute : Attribute
    {
    }
}
