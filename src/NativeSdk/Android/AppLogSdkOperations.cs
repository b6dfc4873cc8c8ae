/*
 * Declares internal operations for SDK initialization with an aid and channel ID, for user login,
 * and for purchase events carrying content details, a payment channel and an integer currency
 * amount.
 */
#region shortcuts

#pragma warning disable 1591

using UnityEngine;

namespace NativeSdk.Android
{
    using Object = UnityEngine.Object;

    internal interface AppLogSdkOperations
    {
        void onInitSDK(string aid, string channelID);

        void onLogin(string id);

        void onEventPurchase(string contentType, string contentName, string contentId, int contentNumber, string paymentChannel, int currencyAmount);
    }
}

#pragma warning restore 1591

#endregion shortcuts
