/*
 * Routes five server replies about the user to PlayerManager. Execute retains the command and
 * registers the handlers on the message dispatcher. The enter-game reply only advances the loading
 * progress. Replies with user info, property changes, speed-up counts and car/box counts are
 * unpacked and passed to PlayerManager, which updates the cached player and dispatches the
 * matching context events.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;

public class PlayerMessageHandler : EventCommand
{
    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }
    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher contextDispatcher { get; set; }
    [Inject]
    public PlayerManager playerManager { get; set; }
    public override void Execute()
    {
        Debug.Log("[farmLand] HallMessageHandler start.");
        // Retain keeps the listeners alive after Execute returns.
        Retain();

        messageDispatcher.AddListener(FarmMessageType.user_enterGame, user_enterGame);
        messageDispatcher.AddListener(FarmMessageType.user_getUserInfo, user_getUserInfo);
        messageDispatcher.AddListener(FarmMessageType.user_notifyPropertyUpdated, user_notifyPropertyUpdated);
        messageDispatcher.AddListener(FarmMessageType.farmland_getSpeedUp, farmland_getSpeedUp);
        messageDispatcher.AddListener(FarmMessageType.carBox_GetInfo, carBox_GetInfo);
        Debug.Log("[farmLand] HallMessageHandler Initialized.");
    }

    private void user_enterGame(IEvent data)
    {
        // The reply's payload is not read; only the UserEnterGameComplete loading step is
        // reported.
        contextDispatcher.Dispatch(FarmEventType.HallUpdateLoadingProgress, TinyFarmLoadProgress.ProgressEnum.UserEnterGameComplete);
    }

    private void user_getUserInfo(IEvent data)
    {
        // The cast throws if the payload is not an ScUserGetUserInfo.
        var resp = (ScUserGetUserInfo)data.data;
        PsUserInfo sourcePlayer = resp.userInfo;
        playerManager.UpdateFromMsg(sourcePlayer);
    }

    private void user_notifyPropertyUpdated(IEvent data)
    {
        ScUserNotifyPropertyUpdated resp = (ScUserNotifyPropertyUpdated)data.data;
        playerManager.UpdateProperties(resp);
    }

    private void farmland_getSpeedUp(IEvent data)
    {
        ScFarmlandGetSpeedUp resp = (ScFarmlandGetSpeedUp)data.data;
        // Only the two remaining counts are taken from the reply; PlayerManager also marks the
        // speed-up loading step complete.
        playerManager.UpdateSpeedUpTimes(resp.speedUpInfo.remainingSingleTimes, resp.speedUpInfo.remainingAllTimes);
    }

    private void carBox_GetInfo(IEvent data)
    {
        ScGetCarBoxInfo resp = (ScGetCarBoxInfo)data.data;
        playerManager.UpdateCarBoxTimes(resp.carBoxInfo.carRemainingTimes, resp.carBoxInfo.boxRemainingTimes);
    }
}
