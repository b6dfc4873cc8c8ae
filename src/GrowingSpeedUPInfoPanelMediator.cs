/*
 * Handles a single-plot speed-up request from the view. After a rewarded ad, it checks the
 * player's remaining single speed-up count. It then either shows a notice, or hides the hall's
 * active info panels and requests the speed-up for that plot.
 */
using strange.extensions.dispatcher.eventdispatcher.api;

public class GrowingSpeedUPInfoPanelMediator : TinyFarmInfoPanelBaseMediator
{
    [Inject]
    public GrowingSpeedUPInfoPanelView view { get; set; }

    [Inject]
    public PlayerManager playerManager { get; set; }

    public override void OnRegister()
    {
        view.Init();
        view.dispatcher.AddListener(GrowingSpeedUPInfoPanelView.SpeedUpRequestEvent, SpeedUpRequest);
        view.dispatcher.AddListener(AudioType.ButtonSound, PlayBtnSound);
    }
    private void SpeedUpRequest(IEvent data)
    {
        Farmland farmland = (Farmland)data.data;
        adsService.ShowRewarded(EventSource.FarmLandSpeedUp,
            () =>
            {
                if (playerManager.player.singleEnergyRemain <= 0)
                {
                    FarmLandNotice.ShowNotice(R.strings.hall_noSpeedUpCount,new UnityEngine.Vector3(0, 200), null);
                    return;
                }
                dispatcher.Dispatch(FarmEventType.HallHideTotalActiveInfoPanel);
                // The payload is the plot id and the prop that paid for the speed-up, here the
                // rewarded video ad.
                dispatcher.Dispatch(FarmEventType.FarmlandSingelPlantGrowingSpeedUpRequest, new object[] { farmland.id, PropId.RewardVideoAd });
            });
    }
}
