#pragma warning disable 1591

namespace Farm.Ads
{
    /// <summary>
    /// ThinkingSdk.OnAdsEvent reports Shown, Clicked and Rewarded. Load and Closed produce no
    /// event.
    /// </summary>
    public enum AdsActionType
    {
        Load = 0,
        Shown = 1,
        Clicked = 2,
        Rewarded = 3,
        Closed = 4
    }
}
