using UnityEngine;

/// <summary>
/// Screen set-up at start: the screen stays on while the game runs.
/// </summary>
public class ScreenManager
{
    public static readonly ScreenManager Instance = new ScreenManager();

    public void Initialize()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Debug.LogFormat("[ScreenManager] Initialize {0}x{1}", Screen.width, Screen.height);
    }
}
