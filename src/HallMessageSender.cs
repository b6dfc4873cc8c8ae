/*
 * Builds and sends hall requests to the server. Most wrap a request message through SendMessage.
 * The global speed-up is different: it goes straight to the message dispatcher under
 * hall_globalSpeedUp with a null payload.
 */
using UnityEngine;

public class HallMessageSender : BasedMessageSender
{
    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }

    public void CsEnterGame()
    {
        SendType(FarmMessageType.user_enterGame);
    }

    public void FarmlandGetTransportCarRewardRequest()
    {
        SendMessage(new CsRecieveCarReward { });
    }

    public void FarmlandGetChestRewardRequest()
    {
        SendMessage(new CsRecieveBoxReward { });
    }

    public void FarmlandGlobalPlantGrowingSpeedUpRequest()
    {
        messageDispatcher.Dispatch(FarmMessageType.hall_globalSpeedUp, null);
    }

    public void CarBoxGetInfoRequest()
    {
        SendMessage(new CsGetCarBoxInfo());
    }

    public void SetGuideStep(int step)
    {
        SendMessage(new CsGuideSetStep { noviceStep = step });
    }
}
