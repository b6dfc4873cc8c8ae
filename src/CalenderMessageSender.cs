/*
 * Builds and sends the two check-in requests; the reward request carries only requireDays as
 * dayNumber, which the reply handler matches against its entries.
 */
using UnityEngine;

public class CalenderMessageSender : BasedMessageSender
{
    public void CalenderGetCheckInProgressRequest(object obj)
    {
        CsCheckInGetCheckInInfo msg = new CsCheckInGetCheckInInfo();
        SendMessage(msg);
    }

    public void CalenderGetRewardRequest(CalenderInfo.SingleReward info)
    {
        CsCheckInGetReward msg = new CsCheckInGetReward();
        msg.dayNumber = info.requireDays;
        SendMessage(msg);
    }
}
