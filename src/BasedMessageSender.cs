/*
 * Forwards payloads to the injected message channel. SendType wraps a bare type string in a
 * MessageObj with an empty data object before forwarding it.
 */
using strange.extensions.dispatcher.eventdispatcher.impl;
using UnityEngine;

public class BasedMessageSender
{
    [Inject]
    public IMessageChannel messageChannel { get; set; }
    
    public void SendMessage(object messageOrPayload)
    {
        this.messageChannel.SendMessage(messageOrPayload);
    }

    public void SendType(string type)
    {
        MessageObj msg = new MessageObj();
        msg.type = type;
        msg.data = new object();
        this.SendMessage(msg);
    }
}
