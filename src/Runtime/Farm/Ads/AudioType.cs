/*
 * Declares an audio-kind enum in Farm.Ads holding a single ButtonSound member.
 */
#region shortcuts

#pragma warning disable 1591

namespace Farm.Ads
{
    public enum AudioType
    {
        ButtonSound,
    }
}

#pragma warning restore 1591

#endregion shortcuts
