/*
 * Links the chest info panel to ads and the server. A get-reward click plays a rewarded ad, and
 * when the ad completes it requests the chest reward. The success event's text and sprite path
 * then open the view's reward panel.
 */
using strange.extensions.dispatcher.eventdispatcher.api;

public class ChestInfoPanelMediator : TinyFarmInfoPanelBaseMediator
{
    [Inject]
    public ChestInfoPanelView view { get; set; }

    public override void OnRegister()
    {
        view.Init();
        view.dispatcher.AddListener(ChestInfoPanelView.GetRewardRequest, GetRewardRequest);
        view.dispatcher.AddListener(AudioType.ButtonSound, PlayBtnSound);

        dispatcher.AddListener(FarmEventType.CarBoxRecieveChestRewardSuccess, GetRewardSuccess);
    }

    private void GetRewardRequest()
    {
        adsService.ShowRewarded(EventSource.CarBoxBoxReward,
            () =>
            {
                dispatcher.Dispatch(FarmEventType.CarBoxRecieveChestRewardRequest);
            });
    }

    private void GetRewardSuccess(IEvent data)
    {
        // The payload is a two-string array: the reward text first, then the sprite path.
        string info = (string)((object[])data.data)[0];
        string spritePath = (string)((object[])data.data)[1];
        view.ShowRewardPanel(info, spritePath);
    }
}
