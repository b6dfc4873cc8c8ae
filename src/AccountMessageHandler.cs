/*
 * Routes the two account sign-in replies from the server to AccountManager. Execute retains the
 * command and registers listeners on the message dispatcher. Each listener logs the message, casts
 * its data to the matching reply type and hands it to AccountManager, which chooses between
 * success and a return to the login panel.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class AccountMessageHandler : EventCommand
{
    [Inject]
    public AccountManager accountManager { get; set; }

    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }

    public override void Execute()
    {
        Retain();
        messageDispatcher.AddListener(FarmMessageType.account_signInSocial, account_signInSocial);
        messageDispatcher.AddListener(FarmMessageType.account_signInAccessToken, account_signInAccessToken);

        Debug.Log($"[Account] AccountMessageHandler Initialized.");

    }

    private void account_signInAccessToken(IEvent e)
    {
        Debug.LogFormat("[Message] account_signInAccessToken {0}", e.data);

        // The cast throws if a message of this type carries data of another type.
        var payload = (ScAccountSignInAccessToken) e.data;

        accountManager.HandleSignInByAccessToken(payload);
    }

    private void account_signInSocial(IEvent e)
    {
        Debug.LogFormat("[Message] account_signInSocial {0}", e.data);

        var payload = (ScAccountSignInSocial) e.data;

        // A reply without a token is a refusal, which AccountManager turns back to the login panel.
        accountManager.HandleSignInBySocialSuccess(payload);
    }
}
