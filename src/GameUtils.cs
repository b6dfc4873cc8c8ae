using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Device, hashing, clock and platform helpers for the SDK wrappers.
/// </summary>
public static class GameUtils
{
    public static string GetDeviceID()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    /// <summary>
    /// MD5 of the UTF-8 bytes as lower-case hex.
    /// </summary>
    public static string Md5Encrypt(string text)
    {
        return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text)));
    }

    public static long CurrentTimeMillis()
    {
        return Zalrevik.DateUtils.CurrentTimeMillis();
    }

    public static bool IsAndroid()
    {
        return Application.platform == RuntimePlatform.Android;
    }
}
