/*
 * Handles the global speed-up panel's request. After a rewarded ad finishes, it checks the
 * player's remaining global speed-up count. It then either shows a notice, or asks for all plots
 * to be sped up, hides the native ad and closes the panel.
 */
using strange.extensions.dispatcher.eventdispatcher.api;

public class GlobalSpeedUPInfoPanelMediator : TinyFarmInfoPanelBaseMediator
{
    [Inject]
    public GlobalSpeedUPInfoPanelView view { get; set; }

    [Inject]
    public PlayerManager playerManager { get; set; }

    public override void OnRegister()
    {
        view.Init();
        view.dispatcher.AddListener(GlobalSpeedUPInfoPanelView.GetRewardRequest, GetRewardRequest);
        view.dispatcher.AddListener(AudioType.ButtonSound, PlayBtnSound);
    }

    private void GetRewardRequest(IEvent data)
    {
        adsService.ShowRewarded(EventSource.FarmLandSpeedUpAll,
            () =>
            {
                // This check runs after the ad has played; at zero or below, only the notice shows
                // and the panel stays open.
                if (playerManager.player.globalEnergyRemain <= 0)
                {
                    FarmLandNotice.ShowNotice(R.strings.hall_noGlobalSpeedUpCount, new UnityEngine.Vector3(0, 200), null);
                    return;
                }
                dispatcher.Dispatch(FarmEventType.FarmlandGlobalPlantGrowingSpeedUpRequest);
                dispatcher.Dispatch(FarmEventType.HallHideNativeAD);
                view.gameObject.SetActive(false);
            });
    }
}
