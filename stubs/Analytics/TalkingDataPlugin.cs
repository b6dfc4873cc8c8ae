// Stand-in for the TalkingData analytics plugin (TalkingDataPlugin): takes the calls and logs them; no data leaves the machine.
using System.Collections.Generic;
using UnityEngine;

public enum TalkingDataAccountType { ANONYMOUS }

public static class TalkingDataPlugin
{
    public static void SetExceptionReportEnabled(bool enabled) { Debug.LogFormat("[TalkingData] exception report {0}", enabled); }

    public static void SessionStarted(string appKey, string channelId) { Debug.LogFormat("[TalkingData] session started, channel {0}", channelId); }

    public static void SessionStoped() { Debug.Log("[TalkingData] session stopped"); }

    public static void TrackEventWithParameters(string eventId, string eventLabel, Dictionary<string, object> parameters)
    {
        Debug.LogFormat("[TalkingData] event {0} {1} {2}", eventId, eventLabel, string.Join(", ", parameters));
    }

    /// <summary>
    /// This stub logs only the id and type and drops accountName, which the real plugin sends with
    /// the login.
    /// </summary>
    public static void OnLogin(string accountId, TalkingDataAccountType type, string accountName)
    {
        Debug.LogFormat("[TalkingData] login {0} ({1})", accountId, type);
    }

    public static void GoStore(string appId) { Debug.LogFormat("[TalkingData] store page of {0}", appId); }
}
