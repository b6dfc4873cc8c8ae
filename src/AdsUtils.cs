using UnityEngine;

/// <summary>
/// Screen placement of ads, in pixels from the top left as the ad SDK takes them.
/// </summary>
public static class AdsUtils
{
    /// <summary>
    /// Centred at the bottom of the screen, sized as ToponAdManager.LoadBannerAd loads it: the
    /// screen width minus 100 up to 1080 pixels, at a 640:100 ratio.
    /// </summary>
    public static Rect GetBannerAdRect()
    {
        var width = Screen.width <= 1080 ? Screen.width - 100 : 1080;
        var height = width * 100 / 640;
        return new Rect((Screen.width - width) / 2, Screen.height - height, width, height);
    }
}
