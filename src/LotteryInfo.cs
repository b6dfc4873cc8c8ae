/*
 * Plain data holders that LotteryMessageHandler fills from server replies: LotteryInfo bundles the
 * counters, a formatted activity-period string, the reward slots and the bag items.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class LotteryReward
{
    public int id { get; set; }
    /// <summary>
    /// Reads through propDef, so it throws if propDef has not been set.
    /// </summary>
    public string name
    {
        get { return this.propDef.name; }
    }
    public int rewardItemCount { get; set; }
    public int rewardItemId { get; set; }
    public string imagePath { get; set; }
    public PropDef propDef { get; set; }
}

public class LotteryItem
{
    public int id { get; set; }
    public string name
    {
        get { return this.propDef.name; }
    }
    public string imagePath { get; set; }
    public int currentCount { get; set; }
    public int requireCount { get; set; }
    public int stateCode { get; set; }
    public PropDef propDef { get; set; }
}

public class LotteryInfo
{
    public int remainCount { get; set; }
    public int remianFreeCount { get; set; }
    public string timeDelay { get; set; }
    public List<LotteryReward> allReward { get; set; }
    public List<LotteryItem> bag { get; set; }
}
