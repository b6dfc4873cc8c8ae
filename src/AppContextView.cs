/*
 * Creates the app context when this object wakes and launches it explicitly, as MANUAL_LAUNCH
 * requires.
 */
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;

public class AppContextView : ContextView
{
    private void Awake()
    {
        context = new AppContext(this,ContextStartupFlags.MANUAL_LAUNCH);
        context.Launch();
    }
}
