/// <summary>
/// Text and time-stamp helpers.
/// </summary>
public static class StringUtils
{
    public static bool HasText(string str)
    {
        return !string.IsNullOrWhiteSpace(str);
    }

    /// <summary>
    /// Current Unix time in seconds.
    /// </summary>
    public static int GetTimeStamp()
    {
        return (int)(Zalrevik.DateUtils.CurrentTimeMillis() / 1000);
    }
}
