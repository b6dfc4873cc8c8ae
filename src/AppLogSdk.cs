/*
 * Provides two implementations of AppLogSdkOperations. One ignores every call. The other forwards
 * each call as a static call on a Java class through Unity's Android bridge. The Android version
 * gets the Java class handle once, in its constructor, and passes the application context of
 * Unity's current activity into initialization. Purchase events are dropped until onInitSDK has
 * run, but login calls are forwarded whether or not it has.
 */
using UnityEngine;

internal class AppLogSdkNull : AppLogSdkOperations
{
    public void onInitSDK(string aid, string channelID) { }

    public void onLogin(string id) { }

    public void onEventPurchase(string contentType, string contentName, string contentId, int contentNumber, string paymentChannel, int currencyAmount) { }
}

internal class AppLogSdkAndroid : AppLogSdkOperations
{
    /// <summary>
    /// Set only by onInitSDK, and read only by onEventPurchase.
    /// </summary>
    private bool _initialized = false;
    private AndroidJavaObject _appLogAndroidProxy;

    public AppLogSdkAndroid()
    {
        _appLogAndroidProxy = CreateAppLogAndroidProxy();
    }

    public void onInitSDK(string aid, string channelID)
    {
        _appLogAndroidProxy.CallStatic("initSdk", getAndroidContext(), aid, channelID);
        _initialized = true;
    }

    public void onLogin(string id)
    {
        _appLogAndroidProxy.CallStatic("onEventLogin", id);
    }

    public void onEventPurchase(string contentType, string contentName, string contentId,
        int contentNumber, string paymentChannel, int currencyAmount)
    {
        if (!_initialized) { return; }
        _appLogAndroidProxy.CallStatic("onEventPurchase", contentType, contentName, contentId, contentNumber, paymentChannel, currencyAmount);
    }

    private string getMetaData(string metaKey)
    {
        return _appLogAndroidProxy.CallStatic<string>("getMetaData", getAndroidContext(), metaKey);
    }

    private AndroidJavaObject CreateAppLogAndroidProxy()
    {
        return new AndroidJavaClass("com.zalrevik.social.applog.AppLogSDK");
    }

    /// <summary>
    /// The using blocks release the UnityPlayer class and activity handles on exit, while the
    /// returned application context is handed to the caller.
    /// </summary>
    private AndroidJavaObject getAndroidContext()
    {
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            return currentActivity.Call<AndroidJavaObject>("getApplicationContext");
        }
    }

}
