/*
 * Builds log text and compares values without failing on null. ToStringReflection names each
 * public field and readable, non-indexed property and passes every value to NullSafeToString. That
 * method checks, in order, for null, strings, JsonData, dictionaries and other enumerables before
 * falling back to ToString, and ItemToString decides how deep collection items recurse.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using LitJson;

namespace Zalrevik
{
    /// <summary>
    /// Null-tolerant object helpers for logs and comparisons.
    /// </summary>
    public static class ObjectUtils
    {
        /// <summary>
        /// "Type{name=value, ...}" over the public instance fields and readable properties.
        /// </summary>
        public static string ToStringReflection(this object obj)
        {
            if (obj == null)
            {
                return "null";
            }
            var parts = new List<string>();
            // Only fields and properties pass the checks below; the parts appear in the order
            // GetMembers returns them.
            foreach (MemberInfo member in obj.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
            {
                if (member is FieldInfo field)
                {
                    parts.Add(field.Name + "=" + NullSafeToString(field.GetValue(obj)));
                }
                else if (member is PropertyInfo property && property.CanRead && property.GetIndexParameters().Length == 0)
                {
                    parts.Add(property.Name + "=" + NullSafeToString(property.GetValue(obj)));
                }
            }
            return obj.GetType().Name + "{" + string.Join(", ", parts) + "}";
        }

        /// <summary>
        /// "null" for null; collections list their items ("[a, b]", "{k=v}"); deep renders nested
        /// collections the same way instead of by their own ToString.
        /// </summary>
        public static string NullSafeToString(object obj, bool deep = false)
        {
            if (obj == null)
            {
                return "null";
            }
            // Strings are tested before the IEnumerable case, or "ab" would print as "[a, b]" from
            // its characters.
            if (obj is string text)
            {
                return text;
            }
            if (obj is JsonData json)
            {
                return json.ToJson();
            }
            var parts = new List<string>();
            // Tested before IEnumerable, which every IDictionary also is; keys print by their own
            // ToString, and only values go through ItemToString.
            if (obj is IDictionary dictionary)
            {
                foreach (DictionaryEntry entry in dictionary)
                {
                    parts.Add(entry.Key + "=" + ItemToString(entry.Value, deep));
                }
                return "{" + string.Join(", ", parts) + "}";
            }
            if (obj is IEnumerable enumerable)
            {
                foreach (object item in enumerable)
                {
                    parts.Add(ItemToString(item, deep));
                }
                return "[" + string.Join(", ", parts) + "]";
            }
            return obj.ToString();
        }

        private static string ItemToString(object item, bool deep)
        {
            // Without deep, a nested List<int> prints by its own ToString, which is its type name,
            // while a null item still gives "null". With deep, true is passed down, so every level
            // renders as a collection.
            return deep || item == null ? NullSafeToString(item, true) : item.ToString();
        }

        public static bool NullSafeEquals(object o1, object o2)
        {
            // object.Equals is true for two nulls, false when only one is null, and otherwise
            // calls o1.Equals(o2).
            return Equals(o1, o2);
        }
    }
}
