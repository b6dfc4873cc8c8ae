using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

/// <summary>
/// Runs the rewarded ad for the delivery truck reward, then shows whatever reward the server
/// confirms.
/// </summary>
public class TransportCarInfoPanelMediator : TinyFarmInfoPanelBaseMediator
{
    [Inject]
    public TransportCarInfoPanelView view { get; set; }

    public override void OnRegister()
    {
        view.Init();
        view.dispatcher.AddListener(TransportCarInfoPanelView.GetRewardRequest, GetRewardRequest);
        view.dispatcher.AddListener(AudioType.ButtonSound, PlayBtnSound);
        // This listener is on the context dispatcher, so any CarBoxRecieveCarRewardSuccess event
        // updates this view while it is registered.
        dispatcher.AddListener(FarmEventType.CarBoxRecieveCarRewardSuccess, GetRewardSuccess);
    }

    private void GetRewardRequest()
    {
        // The reward request is sent only from the ad-completion callback, so no reward is claimed
        // unless the callback fires.
        adsService.ShowRewarded(EventSource.CarBoxCarReward, () =>
        {
            dispatcher.Dispatch(FarmEventType.CarBoxRecieveCarRewardRequest);
        });
    }

    private void GetRewardSuccess(IEvent data)
    {
        // The payload is an object array as HallMessageHandler sends it: index 0 is the info string
        // and index 1 the sprite path. Any other shape throws on the cast.
        string info = (string)((object[])data.data)[0];
        string spritePath = (string)((object[])data.data)[1];
        view.ShowRewardPanel(info, spritePath);
    }



}
