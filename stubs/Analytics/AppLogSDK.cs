// Stand-in for the AppLog SDK's Java class com.zalrevik.social.applog.AppLogSDK, reached through the Android bridge: takes
// the calls and logs them; no data leaves the machine.
using UnityEngine;

namespace com.zalrevik.social.applog
{
    [AndroidJavaStandIn("com.zalrevik.social.applog.AppLogSDK")]
    public class AppLogSDK
    {
        public void initSdk(object context, string aid, string channelId) { Debug.LogFormat("[AppLog] init app {0}, channel {1}", aid, channelId); }

        public void onEventLogin(string id) { Debug.LogFormat("[AppLog] login {0}", id); }
    }
}
