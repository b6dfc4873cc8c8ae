// Stand-in for the TopOn (AnyThink) ad SDK: the hidden object that answers listeners on later frames, as the SDK does from its own thread.
using System;
using System.Collections;
using UnityEngine;

namespace AnyThinkAds.Api
{
    internal class ATRunner : MonoBehaviour
    {
        // How long a shown ad plays before it ends and closes, in player-loop seconds.
        internal const float WatchSeconds = 1.5f;
        static ATRunner _runner;

        internal static void Later(float seconds, Action action)
        {
            if (_runner == null)
            {
                var go = new GameObject("[AnyThinkAds]");
                DontDestroyOnLoad(go);
                _runner = go.AddComponent<ATRunner>();
            }
            _runner.StartCoroutine(Run(seconds, action));
        }

        static IEnumerator Run(float seconds, Action action)
        {
            yield return null;
            if (seconds > 0) yield return new WaitForSeconds(seconds);
            action();
        }
    }
}
