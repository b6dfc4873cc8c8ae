/*
 * Sends the enter-game request by message type alone; PlayerMessageHandler.user_enterGame handles
 * its reply.
 */
using UnityEngine;

public class PlayerMessageSender : BasedMessageSender
{
    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }

    public void CsEnterGame()
    {
        SendType(FarmMessageType.user_enterGame);
    }
}
