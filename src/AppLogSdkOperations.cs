/*
 * Defines the three-call reporting contract and a facade that picks its backend once, at
 * construction. It uses the Android-bridge implementation when GameUtils.IsAndroid() is true and
 * the no-op one otherwise. Every method delegates unchanged, so on Android onInitSDK must come
 * first or purchases are dropped.
 */
using UnityEngine;


public interface AppLogSdkOperations
{
    void onInitSDK(string aid, string channelID);
    void onLogin(string id);
    void onEventPurchase(string contentType, string contentName, string contentId, int contentNumber, string paymentChannel, int currencyAmount);
}

public class AppLogSdk : AppLogSdkOperations
{
    private AppLogSdkOperations _operations;
    public AppLogSdk()
    {
        _operations = CreateAppLogSdkOperations();
    }

    public void onInitSDK(string aid, string channelID)
    {
        _operations.onInitSDK(aid, channelID);
    }

    public void onLogin(string id)
    {
        _operations.onLogin(id);
    }

    public void onEventPurchase(string contentType, string contentName, string contentId, int contentNumber, string paymentChannel, int currencyAmount)
    {
        _operations.onEventPurchase(contentType, contentName, contentId, contentNumber, paymentChannel, currencyAmount);
    }

    AppLogSdkOperations CreateAppLogSdkOperations()
    {
        if (GameUtils.IsAndroid())
        {
            return new AppLogSdkAndroid();
        }
        return new AppLogSdkNull();
    }
}
