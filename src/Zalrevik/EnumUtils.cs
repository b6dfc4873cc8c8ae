/*
 * Converts any object to an enum value through its string form. The string may be a defined
 * integer value or a case-insensitive member name. Parse wraps TryParse and falls back to the
 * caller's default.
 */
using System;

namespace Zalrevik
{
    public class EnumUtils
    {
        /// <summary>
        /// 根据value转换为enum类型，必须要有默认值
        /// </summary>
        public static T Parse<T>(object param, T defaultVal = default(T)) where T : struct
        {
            T returnVal;
            bool isSuccess = TryParse<T>(param, out returnVal);
            return isSuccess ? returnVal : defaultVal;
        }

        /// <summary>
        /// 根据值转换为enum类型，成功返回true
        /// </summary>
        public static bool TryParse<T>(object param, out T returnVal) where T : struct
        {
            // Null input fails at once, with returnVal left as default(T).
            string strParam = param != null ? param.ToString() : null;
            returnVal = default(T);
            if (strParam == null)
            {
                return false;
            }
            int intParam;
            // Numeric text must match a defined member; it never falls through to name parsing.
            // For an enum with values 0 and 1, "1" succeeds and "5" fails.
            if (int.TryParse(strParam, out intParam))
            {
                // The value is turned into T first, as IsDefined wants T's underlying type.
                if (Enum.IsDefined(typeof(T), Enum.ToObject(typeof(T), intParam)))
                {
                    returnVal = (T)Enum.ToObject(typeof(T), intParam);
                    return true;
                }
            }
            else if (Enum.TryParse<T>(strParam, true, out returnVal))
            {
                return true;
            }
            return false;
        }

    }
}
