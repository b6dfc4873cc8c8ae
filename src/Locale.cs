/// <summary>
/// Locale names used as keys of the message source.
/// </summary>
public static class Locale
{
    public const string SIMPLIFIED_CHINESE = "zh-CN";
    public const string ENGLISH = "en";
}
