/*
 * Turns a JSON object string into a string-keyed dictionary, using LitJson. Each top-level value
 * is stored as its text, and values that are null are skipped.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

namespace Zalrevik
{
    internal static class WechatUtils
    {
        public static IDictionary<string, object> DecodeValues(string text)
        {
            // The text must parse to a JSON object for Keys to be read below.
            JsonData jsonData = JsonMapper.ToObject(text);
            IDictionary<string, object> values = new Dictionary<string, object>();
            foreach (string key in jsonData.Keys)
            {
                var value = jsonData[key];
                if (value != null)
                {
                    values.Add(key, value.ToString());
                }
            }
            return values;
        }
    }
}
