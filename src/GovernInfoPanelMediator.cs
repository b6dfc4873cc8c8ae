/*
 * Answers the govern panel's request for a plot. It takes the plot from the event and plays a
 * rewarded ad. On completion it closes the panel, hides the native ad and sends a govern request
 * with the plot's id.
 */
using strange.extensions.dispatcher.eventdispatcher.api;

public class GovernInfoPanelMediator : TinyFarmInfoPanelBaseMediator
{
    [Inject]
    public GovernInfoPanelView view { get; set; }

    public override void OnRegister()
    {
        view.Init();
        view.dispatcher.AddListener(view.ADGovernEvent, ADGovernRequest);
        view.dispatcher.AddListener(AudioType.ButtonSound, PlayBtnSound);
    }
    private void ADGovernRequest(IEvent data)
    {
        Farmland farmland = (Farmland)data.data;
        adsService.ShowRewarded(EventSource.FarmLandWeakHelp, () =>
        {
            view.gameObject.SetActive(false);
            dispatcher.Dispatch(FarmEventType.HallHideNativeAD);
            dispatcher.Dispatch(FarmEventType.FarmlandGovernPlantRequest, farmland.id);
        });
    }
}
