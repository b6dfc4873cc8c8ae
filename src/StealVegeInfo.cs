/*
 * Snapshot of the player's steal state from the server: tickets, ticket countdown, defense records
 * and targets.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 偷菜列表类
/// </summary>
public class StealVegeInfo
{
    public int tickets { get; set; }
    public int addTicketCountDown { get; set; }
    public List<StealInfoClass> recordList { get; set; }
    public List<StealInfoClass> targetList { get; set; }
}
