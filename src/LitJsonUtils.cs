using System;
using System.Globalization;
using System.Reflection;
using LitJson;

/// <summary>
/// LitJson set-up for the protocol classes, and copying of JSON members onto objects.
/// </summary>
public static class LitJsonUtils
{
    /// <summary>
    /// LitJson already reads int and double into float and double fields, and text into DateTime;
    /// these add long and text for float and double, and a long (Unix milliseconds) for DateTime.
    /// </summary>
    public static void RegisterCustomImporter()
    {
        JsonMapper.RegisterImporter<long, float>(value => value);
        JsonMapper.RegisterImporter<long, double>(value => value);
        JsonMapper.RegisterImporter<string, float>(value => float.Parse(value, CultureInfo.InvariantCulture));
        JsonMapper.RegisterImporter<string, double>(value => double.Parse(value, CultureInfo.InvariantCulture));
        JsonMapper.RegisterImporter<long, DateTime>(Zalrevik.DateUtils.FromTimeMillis);
    }

    /// <summary>
    /// Sets each public property or field named like a member of src to that member's value; null
    /// values and unknown names are skipped, and a null src copies nothing.
    /// </summary>
    public static void CopyProperties(JsonData src, object target, bool ignoreCase)
    {
        if (src == null)
        {
            return;
        }
        BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | (ignoreCase ? BindingFlags.IgnoreCase : BindingFlags.Default);
        foreach (string key in src.Keys)
        {
            JsonData json = src[key];
            if (json == null)
            {
                continue;
            }
            object value = json.IsString ? (object)(string)json : json.IsInt ? (object)(int)json
                : json.IsLong ? (object)(long)json : json.IsDouble ? (object)(double)json
                : json.IsBoolean ? (object)(bool)json : json;
            PropertyInfo property = target.GetType().GetProperty(key, flags);
            FieldInfo field = target.GetType().GetField(key, flags);
            if (property != null && property.CanWrite)
            {
                property.SetValue(target, ConvertUtils.ConvertTo(value, property.PropertyType));
            }
            else if (field != null)
            {
                field.SetValue(target, ConvertUtils.ConvertTo(value, field.FieldType));
            }
        }
    }
}
