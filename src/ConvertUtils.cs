using System;
using System.Globalization;

/// <summary>
/// Converts setting, option and message values: text or boxed numbers to numbers, bool and string,
/// and to enums by name or by number.
/// </summary>
public static class ConvertUtils
{
    public static T ConvertTo<T>(object value)
    {
        return value == null ? default(T) : (T)ConvertTo(value, typeof(T));
    }

    public static object ConvertTo(object value, Type type)
    {
        if (value == null || type.IsInstanceOfType(value))
        {
            return value;
        }
        if (type.IsEnum)
        {
            return Enum.Parse(type, value.ToString(), true);
        }
        return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }
}
