/*
 * Retained command that turns two context events, game started and remote options updated, into
 * state requests for PreLoginManager. The manager decides whether each request is accepted.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
public class PreLoginCommand : EventCommand
{
    [Inject]
    public PreLoginManager preLoginManager { get; set; }

    public override void Execute()
    {
        // Retain keeps this command listening after Execute returns.
        Retain();
        Debug.Log("[PreLogin] SystemCommand start.");
        dispatcher.AddListener(FarmEventType.GameStarted, OnGameStarted);
        dispatcher.AddListener(FarmEventType.SystemRemoteGameOptionsUpdated, OnSystemRemoteGameOptionsUpdated);
        Debug.Log("[PreLogin] SystemCommand Initialized.");

    }

    private void OnSystemRemoteGameOptionsUpdated()
    {
        // Ignored by the manager unless the game-started state has already been entered.
        preLoginManager.SetStateAndGoToNext(PreLoginState.RemoteGameOptionsResponse);
    }

    private void OnGameStarted()
    {
        preLoginManager.SetStateAndGoToNext(PreLoginState.GameStarted);
    }
}
