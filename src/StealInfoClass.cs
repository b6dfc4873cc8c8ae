/*
 * Display model for one steal target or one defense record. StealMessageHandler builds it from a
 * server entry and fills in the prop names and sprite paths.
 */
using UnityEngine;

public class StealInfoClass
{
    public int id { get; set; }
    public string name { get; set; }
    public int state { get; set; }
    public string iconPath { get; set; }
    public string lossSpritePath { get; set; }
    public int lossPropId { get; set; }
    public string lossPropName { get; set; }
    public int lossPropNUmber { get; set; }
    public int rewardPropId { get; set; }
    public int rewardPropNumber { get; set; }
    public string rewardPropName { get; set; }
    public string rewardSpritePath { get; set; }

}
