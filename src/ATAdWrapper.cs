/*
 * Accepts an ad callback name and its message dictionary, and does nothing with them.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ATAdWrapper
{
    public static void InvokeCallback(string callback, Dictionary<string, object> msgDict)
    {
    }
}
