using strange.extensions.dispatcher.eventdispatcher.api;

/// <summary>
/// The bus of server messages, keyed by message type; MessageDispatcher is the bound one.
/// </summary>
public interface IMessageDispatcher : IEventDispatcher
{
}
