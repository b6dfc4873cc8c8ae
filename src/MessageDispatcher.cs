/*
 * An EventDispatcher exposed as IMessageDispatcher, where the HTTP services dispatch decoded
 * messages.
 */
using strange.extensions.dispatcher.eventdispatcher.impl;

public class MessageDispatcher : EventDispatcher, IMessageDispatcher
{
}
