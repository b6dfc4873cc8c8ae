using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands actions from any thread to the main thread: a locked queue drained every frame by a
/// hidden MonoBehaviour that is created on first use and kept across scene loads.
/// </summary>
public static class Loom
{
    private class LoomHost : MonoBehaviour
    {
        void Update()
        {
            Action[] actions;
            lock (_queue)
            {
                actions = _queue.ToArray();
                _queue.Clear();
            }
            foreach (Action action in actions)
            {
                action();
            }
        }
    }

    private static readonly List<Action> _queue = new List<Action>();
    private static LoomHost _host;

    /// <summary>
    /// With a delay, the wait starts on the main thread once the action has been handed over.
    /// </summary>
    public static void RunOnMainThread(Action action, float delay = 0)
    {
        lock (_queue)
        {
            if (_host == null)
            {
                var go = new GameObject("[Loom]");
                GameObject.DontDestroyOnLoad(go);
                _host = go.AddComponent<LoomHost>();
            }
            _queue.Add(delay > 0 ? () => AsyncTaskUtils.Invoke(action, delay) : action);
        }
    }
}
