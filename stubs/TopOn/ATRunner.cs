// Stand-in for the TopOn (AnyThink) ad SDK: the hidden object that answers listeners on later frames, as the SDK does from
// its own thread, and holds what the SDK has loaded in this launch of the player.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AnyThinkAds.Api
{
    internal class ATRunner : MonoBehaviour
    {
        // How long a load takes, and how long a shown ad plays before it ends and closes, in player-loop seconds.
        internal const float LoadSeconds = 10f;
        internal const float WatchSeconds = 1.5f;
        static ATRunner _runner;
        readonly Dictionary<string, HashSet<string>> _ready = new Dictionary<string, HashSet<string>>();

        static ATRunner Runner
        {
            get
            {
                if (_runner == null)
                {
                    var go = new GameObject("[AnyThinkAds]");
                    DontDestroyOnLoad(go);
                    _runner = go.AddComponent<ATRunner>();
                }
                return _runner;
            }
        }

        // The placements of one kind of ad that have loaded and not been shown yet; a new launch starts with none.
        internal static HashSet<string> Ready(string kind)
        {
            if (!Runner._ready.TryGetValue(kind, out var ready)) Runner._ready[kind] = ready = new HashSet<string>();
            return ready;
        }

        internal static void Later(float seconds, Action action) { Runner.StartCoroutine(Run(seconds, action)); }

        // A load of one kind of ad: ready for that placement after LoadSeconds, then the listener is told.
        internal static void Load(string kind, string placementId, Action loaded)
        {
            Debug.LogFormat("[AnyThinkAds] {0} {1}: loading", kind, placementId);
            Later(LoadSeconds, () =>
            {
                Ready(kind).Add(placementId);
                loaded();
            });
        }

        // A full-screen ad takes the screen: the game loses focus while it plays, and has it back once it has closed.
        internal static void PlayFullScreen(Action shown, Action closed)
        {
            Later(0, () =>
            {
                PlayerLoop.SendApplicationFocus(false);
                shown();
            });
            Later(WatchSeconds, () =>
            {
                closed();
                PlayerLoop.SendApplicationFocus(true);
            });
        }

        static IEnumerator Run(float seconds, Action action)
        {
            yield return null;
            if (seconds > 0) yield return new WaitForSeconds(seconds);
            action();
        }
    }
}
