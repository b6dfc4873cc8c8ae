// Stand-in for the Java side of an Android device that the game asks through the bridge: the Unity activity and its
// application context, the package manager's meta-data and telephony. The device is not here: each answers an empty
// object or no value (no meta-data, no IMEI), so every caller reaches its own fallback.
using UnityEngine;

namespace com.unity3d.player
{
    [AndroidJavaStandIn("com.unity3d.player.UnityPlayer")]
    public class UnityPlayer
    {
        public AndroidJavaObject currentActivity() { return new AndroidJavaObject("android.content.Context"); }
    }
}

namespace android.content
{
    [AndroidJavaStandIn("android.content.Context")]
    public class Context
    {
        public string TELEPHONY_SERVICE() { return "phone"; }

        public AndroidJavaObject getApplicationContext() { return new AndroidJavaObject("android.content.Context"); }

        public string getPackageName() { return Application.identifier; }

        public AndroidJavaObject getPackageManager() { return new AndroidJavaObject("android.content.pm.PackageManager"); }

        public AndroidJavaObject getSystemService(string name) { return new AndroidJavaObject("android.telephony.TelephonyManager"); }
    }
}

namespace android.content.pm
{
    [AndroidJavaStandIn("android.content.pm.PackageManager")]
    public class PackageManager
    {
        public int GET_META_DATA() { return 128; }

        public AndroidJavaObject getApplicationInfo(string packageName, int flags) { return new AndroidJavaObject("android.content.pm.ApplicationInfo"); }
    }

    [AndroidJavaStandIn("android.content.pm.ApplicationInfo")]
    public class ApplicationInfo
    {
        public AndroidJavaObject metaData() { return new AndroidJavaObject("android.os.Bundle"); }
    }
}

namespace android.os
{
    // The application's meta-data: empty.
    [AndroidJavaStandIn("android.os.Bundle")]
    public class Bundle
    {
        public AndroidJavaObject get(string key) { return null; }
    }
}

namespace android.telephony
{
    [AndroidJavaStandIn("android.telephony.TelephonyManager")]
    public class TelephonyManager
    {
        public string getDeviceId() { return null; }
    }
}
