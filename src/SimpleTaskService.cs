/*
 * Forwards an action, with optional delay, to Loom's main-thread runner.
 */
using System;
using UnityEngine;

public class SimpleTaskService {
    public void RunOnMainThread(Action action, float delayTime = 0)
    {
        Loom.RunOnMainThread(action, delayTime);
    }
}
