/*
 * Enumerates app channels and build types with fixed values; ios is 100, set apart from the other
 * channels at 0 to 4.
 */
#pragma warning disable 1591

namespace Commons
{
    public enum AppChannelType
    {
        demo = 0,
        douyin = 1,
        kaixin = 2,
        toutiao = 3,
        play800 = 4,
        ios = 100,
    }

    public enum AppBuildType
    {
        debug = 0,
        debugzf = 1,
        release = 2,
    }
}
