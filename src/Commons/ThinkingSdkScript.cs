/*
 * Configures the ThinkingAnalytics component on this singleton's GameObject with one token built
 * from environment values.
 */
using UnityEngine;
using System.Collections.Generic;
using ThinkingAnalytics;

namespace Commons
{
    public class ThinkingSdkScript : MonoSingleton<ThinkingSdkScript>
    {

        protected override void Initialize()
        {
            var env = Zalrevik.Env.sharedInstance;
            var thinkingSdk = gameObject.AddComponent<ThinkingAnalyticsAPI>();
            List<ThinkingAnalyticsAPI.Token> _tokens = new List<ThinkingAnalyticsAPI.Token>();

            // The token reads the app ID and service URL from Zalrevik.Env and uses normal mode
            // and the local time zone.
            _tokens.Add(new ThinkingAnalyticsAPI.Token(env["social.thinking.app-id"],
        env["social.thinking.service-url"],
        ThinkingAnalyticsAPI.TAMode.NORMAL,
        ThinkingAnalyticsAPI.TATimeZone.Local,
        null
));
            thinkingSdk.tokens = _tokens.ToArray();
        }
    }
}
