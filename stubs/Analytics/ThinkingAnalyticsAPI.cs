// Stand-in for the ThinkingAnalytics SDK (ThinkingAnalytics.ThinkingAnalyticsAPI): the component in the scene holds the
// app's tokens, and the static calls go to it; without one they are dropped. They are logged; no data leaves the machine.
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
            internal readonly string appId;

            public Token(string appId, string serverUrl, TAMode mode, TATimeZone timeZone, string timeZoneId) { this.appId = appId; }
        }

        public Token[] tokens;

        static ThinkingAnalyticsAPI _instance;

        void Awake() { _instance = this; }

        // The app the calls go to: the instance's first token; null (and a warning) when there is none.
        static string App()
        {
            if (_instance != null && _instance.tokens != null && _instance.tokens.Length > 0) return _instance.tokens[0].appId;
            Debug.LogWarning("[ThinkingAnalytics] no instance: call dropped");
            return null;
        }

        public static string GetDeviceId() { return SystemInfo.deviceUniqueIdentifier; }

        public static void Login(string account, string appId)
        {
            var app = App();
            if (app != null) Debug.LogFormat("[ThinkingAnalytics] {0}: login {1}", app, account);
        }

        public static void Track(string eventName, Dictionary<string, object> properties, string appId)
        {
            var app = App();
            if (app != null) Debug.LogFormat("[ThinkingAnalytics] {0}: track {1} {2}", app, eventName, string.Join(", ", properties));
        }
    }
}
