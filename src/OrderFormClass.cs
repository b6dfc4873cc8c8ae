/*
 * One order entry: its item def id, counts, reward, display fields, and a tag and state that start
 * as xinren and buzu.
 */
using UnityEngine;
public class OrderFormClass
{
    public string name { get; set; }

    public OrderTag tag = OrderTag.xinren;

    public int itemDefId { get; set; }

    public int requireCount { get; set; }

    public int totalCount { get; set; }

    public float rewardCount { get; set; }

    public string spritePath { get; set; }

    public int spriteName { get; set; }
    public OrderState state = OrderState.buzu;

    public bool notureRewardCount { get; set; }

    public string shenHeNotice { get; set; }

    /// <summary>
    /// The numbers are set explicitly, so integer values stay fixed if members are reordered.
    /// </summary>
    public enum OrderState
    {
        buzu = 0,
        keshoumai = 1,
        yiwancheng = 2
    }

    /// <summary>
    /// None is 0, so a zero read as OrderTag maps to None rather than to xinren.
    /// </summary>
    public enum OrderTag
    {
        None = 0,
        xinren = 1,
        chuji = 2,
        zhongji = 3,
        gaoji = 4,
        MeiRiFuLi = 5
    }

}
