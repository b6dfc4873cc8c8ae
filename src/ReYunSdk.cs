/*
 * Wraps a Java tracking class through Unity's Android bridge, plus a holder whose fields are bound
 * to configuration keys for the app key and channel id. Each tracking method opens a fresh
 * AndroidJavaClass handle for a single static call and disposes it right after, so no Java state
 * is held on the C# side.
 */
using UnityEngine;
using Zalrevik;

/// <summary>
/// The Value attributes name the configuration key for each field; ToString lists the fields by
/// reflection.
/// </summary>
[ConfigurationProperties]
public class ReYunProperties
{
    [Value("social.re-yun.app-key")]
    public string AppKey;
    
    [Value("social.re-yun.channel-id")]
    public string ChannelId;

    public override string ToString()
    {
        return ObjectUtils.ToStringReflection(this);
    }
}

public class ReYunSdk : SdkLike
{
    
    /// <summary>
    /// Returns null on any non-Android platform. The using blocks release the UnityPlayer and
    /// activity handles, but not the returned context.
    /// </summary>
    public static AndroidJavaObject getApplicationContext()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    return currentActivity.Call<AndroidJavaObject>("getApplicationContext");
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Leaves through IsRealPhonePlatform off Android, so every call below is a no-op
    /// there.
    /// </summary>
    public void init(string appKey, string channelId)
    {
        if (!IsRealPhonePlatform())
        {
            return;
        }
        using (AndroidJavaClass trackingClass = new AndroidJavaClass("com.reyun.tracking.sdk.Tracking"))
        {
            // The context passed here is non-null, because the platform check above has already
            // passed.
            trackingClass.CallStatic("initWithKeyAndChannelId", getApplicationContext(), appKey, channelId);
        }
    }
    
    public void register(string account)
    {
        if (!IsRealPhonePlatform())
        {
            return;
        }
        using (AndroidJavaClass trackingClass = new AndroidJavaClass("com.reyun.tracking.sdk.Tracking"))
        {
            trackingClass.CallStatic("setRegisterWithAccountID", account);
        }
    }
    public void login(string account)
    {
        if (!IsRealPhonePlatform())
        {
            return;
        }
        using (AndroidJavaClass trackingClass = new AndroidJavaClass("com.reyun.tracking.sdk.Tracking"))
        {
            trackingClass.CallStatic("setLoginSuccessBusiness", account);
        }
    }
    public void setDD(string ryTID, string hbType, float hbAmount)
    {
        if (!IsRealPhonePlatform())
        {
            return;
        }
        using (AndroidJavaClass trackingClass = new AndroidJavaClass("com.reyun.tracking.sdk.Tracking"))
        {
            trackingClass.CallStatic("setOrder", ryTID, hbType, hbAmount);
        }
    }
    public void setEvent(string eventName)
    {
        if (!IsRealPhonePlatform())
        {
            return;
        }
        using (AndroidJavaClass trackingClass = new AndroidJavaClass("com.reyun.tracking.sdk.Tracking"))
        {
            // Passes null as the second argument of the Java setEvent call.
            trackingClass.CallStatic("setEvent", eventName, null);
        }
    }
    
    public string getDeviceId()
    {
        if (!IsRealPhonePlatform())
        {
            // Off Android the result is null, not the "unknown" default below.
            return null;
        }
        // This default is always overwritten by the Java result, which may itself be null.
        string deviceId = "unknown";
        using (AndroidJavaClass trackingClass = new AndroidJavaClass("com.reyun.tracking.sdk.Tracking"))
        {
            deviceId = trackingClass.CallStatic<string>("getDeviceId");
        }
        return deviceId;
    }

    public void setPrintLog(bool print)
    {
        if (!IsRealPhonePlatform())
        {
            return;
        }
        using (AndroidJavaClass trackingClass = new AndroidJavaClass("com.reyun.tracking.sdk.Tracking"))
        {
            // Called with a bool return type, so the Java method must return boolean for the call
            // to resolve; the returned value is discarded.
            trackingClass.CallStatic<bool>("setDebugMode", print);
        }
    }
    
    /// <summary>
    /// True on Android only: the tracking SDK is reached through its Java classes.
    /// </summary>
    private bool IsRealPhonePlatform()
    {
        return Application.platform == RuntimePlatform.Android;
    }
}
