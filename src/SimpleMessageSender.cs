/*
 * Uses BasedMessageSender unchanged, adding no members.
 */
using strange.extensions.dispatcher.eventdispatcher.impl;

public class SimpleMessageSender : BasedMessageSender
{
}
