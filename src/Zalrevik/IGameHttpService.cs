/*
 * Declares an HTTP service contract that is an IMessageChannel and redeclares SendMessage with the
 * same signature, so one public method implements both.
 */
#region shortcuts

using Commons.Messaging;

#pragma warning disable 1591

namespace Zalrevik
{
    using IMessageChannel = Commons.Messaging.IMessageChannel;

    public interface IGameHttpService : IMessageChannel
    {
        void SendMessage(object messageOrPayload);
    }
}

#pragma warning restore 1591

#endregion shortcuts
