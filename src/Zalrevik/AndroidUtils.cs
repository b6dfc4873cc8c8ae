/*
 * Reads Android app and device values through Unity's JNI bridge. Each lookup starts from the
 * application context, which is reached through the current Unity player activity. The metadata
 * lookup returns null on other platforms. The device ID lookup logs any exception and returns
 * null.
 */
using System;
using UnityEngine;

namespace Zalrevik
{
    public static class AndroidUtils
    {
        /// <summary>
        /// Meta-data
        /// </summary>
        public static string GetMetaDataValue(string key)
        {
            // Non-Android platforms return null before any Java class is touched.
            if (Application.platform != RuntimePlatform.Android)
            {
                return null;
            }
            var jo = GetCurrentContext();
            string pkgName = jo.Call<string>("getPackageName");
            var PackageManager = new AndroidJavaClass("android.content.pm.PackageManager");
            // The GET_META_DATA flag is read from PackageManager so that getApplicationInfo fills
            // in the metaData bundle.
            int GET_META_DATA = PackageManager.GetStatic<int>("GET_META_DATA");
            AndroidJavaObject metaData = jo
                .Call<AndroidJavaObject>("getPackageManager")
                .Call<AndroidJavaObject>("getApplicationInfo", new object[] { pkgName, GET_META_DATA })
                .Get<AndroidJavaObject>("metaData")
                .Call<AndroidJavaObject>("get", key);
            // A key missing from the bundle gives null here. Otherwise Java's toString yields text
            // whatever the stored type, e.g. an integer meta-data value becomes its decimal
            // digits.
            return metaData?.Call<string>("toString");
        }

        public static string GetDeviceId()
        {
            try
            {
                var jo = GetCurrentContext();
                var Context = new AndroidJavaClass("android.content.Context");
                string TELEPHONY_SERVICE = Context.GetStatic<string>("TELEPHONY_SERVICE");
                return jo
                    .Call<AndroidJavaObject>("getSystemService", TELEPHONY_SERVICE)
                    .Call<string>("getDeviceId");
            }
            catch (Exception e)
            {
                // Any JNI failure in the chain above is logged, and control falls through to
                // return null.
                Debug.Log(e);
            }
            return null;
        }

        public static string GetOaid()
        {
            return null;
        }

        private static AndroidJavaObject GetCurrentContext()
        {
            // The context comes from UnityPlayer.currentActivity, so this needs a running Unity
            // activity.
            var jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            return activity.Call<AndroidJavaObject>("getApplicationContext");
        }

        public static string GetAndroidId()
        {
            return null;
        }
    }
}
