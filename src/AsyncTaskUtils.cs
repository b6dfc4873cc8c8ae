using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Delayed, repeating and coroutine work, all run by one hidden MonoBehaviour that is created on
/// first use and kept across scene loads.
/// </summary>
public static class AsyncTaskUtils
{
    private class AsyncTaskHost : MonoBehaviour
    {
    }

    private static AsyncTaskHost _host;

    private static AsyncTaskHost Host
    {
        get
        {
            if (_host == null)
            {
                var go = new GameObject("[AsyncTaskUtils]");
                GameObject.DontDestroyOnLoad(go);
                _host = go.AddComponent<AsyncTaskHost>();
            }
            return _host;
        }
    }

    public static void Invoke(Action action, float seconds)
    {
        Host.StartCoroutine(InvokeLater(action, seconds));
    }

    private static IEnumerator InvokeLater(Action action, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }

    /// <summary>
    /// Runs the action once a second, the first time one second from now.
    /// </summary>
    public static void StartRepeatingOneOne(Action action)
    {
        Host.StartCoroutine(RepeatEverySecond(action));
    }

    private static IEnumerator RepeatEverySecond(Action action)
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            action();
        }
    }

    public static void StartCoroutine(IEnumerator routine)
    {
        Host.StartCoroutine(routine);
    }
}
