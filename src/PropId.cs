using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 物品ID
/// </summary>
public class PropId
{
    /// <summary>
    /// 金币
    /// </summary>
    public const int Coin = 2001;
    /// <summary>
    /// 能量
    /// </summary>
    public const int Energy = 2002;
    /// <summary>
    /// 激励视频
    /// </summary>
    public const int RewardVideoAd = 3001;
}
