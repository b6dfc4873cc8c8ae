/*
 * Numbers a farmland plot's states, from NONE at 0 and LOCKED through working states to WORK_DONE
 * at 6.
 */
#pragma warning disable 1591

#region shortcuts

namespace Farm
{
    public enum FarmlandState
    {
        NONE = 0,
        LOCKED = 1,
        IDLE = 2,
        HEALTHY_WORKING = 3,
        WEAK_WORKING = 4,
        TROUBLED = 5,
        WORK_DONE = 6
    }
}

#pragma warning restore 1591

#endregion shortcuts
