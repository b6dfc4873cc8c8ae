/*
 * Turns the plant info panel's two produce events into context requests: a normal plant paid in
 * coin, or a plant granted by a rewarded ad. Both read the Farmland the view attached to its
 * event.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.UI;

public class PlantPlantInfoPanelMediator : TinyFarmInfoPanelBaseMediator
{
    [Inject]
    public PlantPlantInfoPanelView view { get; set; }

    public override void OnRegister()
    {
        // The view sets up its button listeners first, then its events are hooked here.
        view.Init();
        view.dispatcher.AddListener(PlantPlantInfoPanelView.NormalProduceEvent, NormalProduce);
        view.dispatcher.AddListener(PlantPlantInfoPanelView.AdQuickProduceEvent, AdQuickProduce);
        view.dispatcher.AddListener(AudioType.ButtonSound, PlayBtnSound);
    }

    void NormalProduce(IEvent data)
    {
        Farmland farmland = (Farmland) data.data;
        // The plant request uses the panel's own farmland id and Coin as the payment prop.
        dispatcher.Dispatch(FarmEventType.FarmlandPlantRequest, new object[] { farmland.id, PropId.Coin });
        dispatcher.Dispatch(FarmEventType.HallHideTotalActiveInfoPanel);
    }

    void AdQuickProduce(IEvent data)
    {
        var farmland = (Farmland) data.data;
        // The hide and the plant request run only in the ad's completion callback, and the request
        // carries RewardVideoAd in place of Coin.
        adsService.ShowRewarded(EventSource.FarmLandPlant, () =>
        {
            dispatcher.Dispatch(FarmEventType.HallHideTotalActiveInfoPanel);
            dispatcher.Dispatch(FarmEventType.FarmlandPlantRequest, new object[] { farmland.id, PropId.RewardVideoAd});
        });
    }
}
