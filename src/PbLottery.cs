/*
 * Lottery wheel data: PsLotteryInfo holds the remaining and free draw counts, the activity time
 * window, the exchange items and the wheel slots. A draw sends a priceType and returns the chosen
 * slot plus refreshed info. An exchange sends a propDefId and returns the exchanged item plus
 * refreshed info.
 */
using System;
using System.Collections.Generic;

//大转盘
public class PsLotterySlot
{
    public int slotDefId { get; set; }

    public int rewardPropDefId { get; set; }

    public int rewardNumber { get; set; }
}

public class PsLotteryItem
{
    /// <summary>
    /// 兑换状态码：0=未达成，1=已完成
    /// </summary>
    public int stateCode { get; set; }

    public int propDefId { get; set; }

    public int number { get; set; }

    /// <summary>
    /// 总进度
    /// </summary>
    public int totalProgress { get; set; }
}

public class PsLotteryInfo
{
    public int remainingTimes { get; set; }

    public int remainingFreeTimes { get; set; }

    public DateTime activityBeginTime { get; set; }

    public DateTime activityEndTime { get; set; }

    public List<PsLotteryItem> items { get; set; }

    public List<PsLotterySlot> slots { get; set; }
}

//获取大转盘信息
public class CsGetLotteryInfo
{
}

//获取大转盘信息返回
public class ScGetLotteryInfo
{
    public PsLotteryInfo lotteryInfo { get; set; }
}

//抽奖
public class CsLotteryDraw
{
    /// <summary>
    /// No priceType codes are defined here; the farmland messages use 0 and 1 for coin and video
    /// ad, but in differing order.
    /// </summary>
    public int priceType { get; set; }
}

//抽奖返回
public class ScLotteryDraw
{
    public PsLotterySlot selectSlot { get; set; }

    public PsLotteryInfo lotteryInfo { get; set; }
}

//抽奖兑换物品
public class CsLotteryExchangeItem
{
    public int propDefId { get; set; }
}

//抽奖兑换物品返回
public class ScLotteryExchangeItem
{
    public PsLotteryItem exchangeItem { get; set; }

    public PsLotteryInfo lotteryInfo { get; set; }
}
