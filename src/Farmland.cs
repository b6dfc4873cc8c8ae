/*
 * Holds one farm plot's data, with its proceeds in a nested object created along with the plot.
 */
using UnityEngine;

public class Farmland {
    public int id { get; set; }
    public string plantImagePath { get; set; }

    public string name { get; set; }

    public int cost { get; set; }

    public double totalTimeCost { get; set; }

    public int unlockRequirement { get; set; }

    public double remainingTimeCost { get; set; }
    public float remainingStateTime { get; set; }
    public Plant_Proceeds Proceed = new Plant_Proceeds ();

    public int stateCode { get; set; }
    /// <summary>
    /// True only while stateCode is Growthing or Unlock.
    /// </summary>
    public bool isWorking {
        get => stateCode == (int) PlantStatus.Growthing || stateCode == (int) PlantStatus.Unlock;
    }

    public class Plant_Proceeds {
        public int coin { get; set; }
        public object obj { get; set; }
    }

}
