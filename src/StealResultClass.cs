/*
 * Plain data holder for a steal outcome: reward id, name, count, sprite path and success flag.
 */
using UnityEngine;

/// <summary>
/// 偷菜结果类
/// </summary>
public class StealResultClass
{
    public int id { get; set; }
    public int rewardId { get; set; }
    public string rewardName { get; set; }
    public int rewardCount { get; set; }
    public string rewardPath { get; set; }
    public bool stealSuccess { get; set; }

}
