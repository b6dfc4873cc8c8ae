/*
 * Plain data holder for a record's player name, icon, and one item's id, path and count.
 */
using UnityEngine;
/// <summary>
/// 记录信息类
/// </summary>
public class StealRecordClass
{
    public int id { get; set; }
    public string name { get; set; }
    public string iconPath { get; set; }
    public int ItemId { get; set; }
    public string itemPath { get; set; }
    public int ItemCount { get; set; }
}
