// Stand-in for the ThinkingAnalytics SDK (ThinkingAnalytics.ThinkingAnalyticsAPI): takes the calls and logs them; no data leaves the machine.
using System.Collections.Generic;
using UnityEngine;

namespace ThinkingAnalytics
{
    public class ThinkingAnalyticsAPI : MonoBehaviour
    {
        public enum TAMode { NORMAL }

        public enum TATimeZone { Local }

        public class Token
        {
            public Token(string appId, string serverUrl, TAMode mode, TATimeZone timeZone, string timeZoneId) { }
        }

        public Token[] tokens;

        public static string GetDeviceId() { return SystemInfo.deviceUniqueIdentifier; }

        public static void Login(string account, string appId)
        {
            Debug.LogFormat("[ThinkingAnalytics] login {0}", account);
        }

        public static void Track(string eventName, Dictionary<string, object> properties, string appId)
        {
            Debug.LogFormat("[ThinkingAnalytics] track {0} {1}", eventName, string.Join(", ", properties));
        }
    }
}
