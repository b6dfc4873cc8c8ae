/*
 * Adds a fallback Farmland builder for lands with no supplied data: getPlantInfo fills fixed cost,
 * unlock and coin values and takes the id from farmlandDefId.
 */
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.command.impl;
using UnityEngine.UI;

public class FarmlandPlantView :PlantView
{
    public double GrowingTime;

    public void getPlantInfo()
    {
       var field = new Farmland ();
       // A GrowingTime of 30 gives the name testPlant_30.
       field.name = "testPlant_" + GrowingTime;
       field.totalTimeCost = GrowingTime;
       field.cost = 50;
       field.unlockRequirement = 2000;
       field.Proceed.coin = 99;
       field.id = farmlandDefId;
        this.farmland = field;
    }
}
