/*
 * Assigns a new value through a ref only when it differs from the current one, and returns whether
 * it changed so callers can skip work on no-op sets. Colors compare each component with exact
 * float equality. Structs use the default equality comparer. Classes treat two nulls as equal and
 * otherwise call Equals on the current value.
 */
using System.Collections.Generic;
using UnityEngine;

public class SetPropertyUtility {
    public static bool SetColor(ref Color currentValue, Color newValue)
    {
        if (currentValue.r == newValue.r && currentValue.g == newValue.g && currentValue.b == newValue.b && currentValue.a == newValue.a)
        {
            return false;
        }

        currentValue = newValue;
        return true;
    }

    public static bool SetStruct<T>(ref T currentValue, T newValue) where T : struct
    {
        if (EqualityComparer<T>.Default.Equals(currentValue, newValue))
        {
            return false;
        }

        currentValue = newValue;
        return true;
    }

    public static bool SetClass<T>(ref T currentValue, T newValue) where T : class
    {
        if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue)))
        {
            return false;
        }

        currentValue = newValue;
        return true;
    }
}
