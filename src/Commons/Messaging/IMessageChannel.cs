/*
 * Declares a single-method sink that takes any object to send; each implementation decides how it
 * is handled.
 */
#region shortcuts

#pragma warning disable 1591

namespace Commons.Messaging
{
    public interface IMessageChannel
    {
        void SendMessage(object messageOrPayload);
    }
}

#pragma warning restore 1591

#endregion shortcuts
