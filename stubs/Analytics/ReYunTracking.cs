// Stand-in for the ReYun tracking SDK's Java class com.reyun.tracking.sdk.Tracking, reached through the Android bridge:
// takes the calls and logs them; no data leaves the machine.
using UnityEngine;

namespace com.reyun.tracking.sdk
{
    [AndroidJavaStandIn("com.reyun.tracking.sdk.Tracking")]
    public class Tracking
    {
        public void initWithKeyAndChannelId(object context, string appKey, string channelId) { Debug.LogFormat("[ReYun] init, channel {0}", channelId); }

        public void setRegisterWithAccountID(string account) { Debug.LogFormat("[ReYun] register {0}", account); }

        public void setLoginSuccessBusiness(string account) { Debug.LogFormat("[ReYun] login {0}", account); }
    }
}
