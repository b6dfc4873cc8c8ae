/// <summary>
/// Shared constants.
/// </summary>
public class GameConst
{
    /// <summary>
    /// 本地缓存key
    /// </summary>
    public const string  PlayerDataKey = "PlayerDataKey";
}
