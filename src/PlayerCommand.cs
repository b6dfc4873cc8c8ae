/*
 * Long-lived command that reacts to context events about the player. Execute retains it and
 * subscribes six listeners. Login success opens loading and starts entering the game. A fertilizer
 * request either goes to the server or opens the speed-up info panel. Steal-feature checks and
 * settings, and the interstitial-ad check, are delegated to PlayerManager. The coin, fertilizer
 * and harvest handlers change the cached player directly; the first three of them save it through
 * PlayerManager.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class PlayerCommand : EventCommand
{
    public const string FreshPlayerCoinNumberEvent = "TFPlayerCommand_FreshPlayerCoinNumber";
    public const string SetPlayerCoinNumberEvent = "TFPlayerCommand_SetPlayerCoinNumber";
    public const string FreshFertilizerCountEvent = "TFPlayerCommand_FreshFertilizerCountEvent";
    public const string HarverPlantCompleteEvent = "TFPlayerCommand_HarverPlantCompleteEvent";
    public const string UsingFertilizerEvent = "TFPlayerCommand_UsingFertilizerEvent";

    [Inject]
    public PlayerManager playerManager { get; set; }

    [Inject]
    public FarmlandMessageSender messageSender { get; set; }
    [Inject]
    public PlayerMessageSender playerMessageSender { get; set; }

    public override void Execute()
    {
        // Retain keeps the command and its listeners alive after Execute returns.
        Retain();
        dispatcher.AddListener(FarmEventType.AccountLoginSuccess, OnAccountLoginSuccess);
        dispatcher.AddListener(FarmEventType.AccountUpdateCarBoxInfo, AccountUpdateCarBoxInfo);
        dispatcher.AddListener(UsingFertilizerEvent, UsingFertilizerRequest);
        dispatcher.AddListener(FarmEventType.HallCheckStealState, CheckStealState);
        dispatcher.AddListener(FarmEventType.PlayerSetStealState, SetStealState);
        dispatcher.AddListener(FarmEventType.HallCheckSpriteInterAD, CheckSpriteInterADState);
    }

    private void CheckSpriteInterADState()
    {
        if (playerManager.GetSpriteInterAdState())
        {
            dispatcher.Dispatch(FarmEventType.HallShowSpriteInterAD);
        }
    }

    private void OnAccountLoginSuccess()
    {
        Debug.Log("[Player] OnAccountLoginSuccess");
        dispatcher.Dispatch(FarmEventType.HallOpenLoadingPanel);
        // This order opens the loading panel and asks the hall to enter before sending enter-game.
        // The reply to enter-game advances the loading progress in PlayerMessageHandler.
        dispatcher.Dispatch(FarmEventType.HallEnterReq);
        playerMessageSender.CsEnterGame();
    }
    //增减玩家金钱
    private void FreshPlayerCoinNumber(IEvent data)
    {
        // Treats the payload as a signed delta, so a negative value subtracts coins. After saving,
        // a string-named event refreshes the coin display.
        playerManager.player.coin += (int)data.data;
        playerManager.SavePlayer();
        dispatcher.Dispatch("TinyFarmUIMainView_UpdateAvatarCoinNumberEvent");
    }
    //设置玩家金钱
    private void SetPlayerCoinNumber(IEvent data)
    {
        // Sets an absolute coin total instead of a delta, then saves and refreshes the display
        // like the handler above.
        playerManager.player.coin = (int)data.data;
        playerManager.SavePlayer();
        dispatcher.Dispatch("TinyFarmUIMainView_UpdateAvatarCoinNumberEvent");
    }
    //增减肥料因数
    private void FreshFertilizerCount(IEvent data)
    {
        // Adds a signed delta to energy and saves.
        playerManager.player.energy += (int)data.data;
        playerManager.SavePlayer();
    }
    //农作物收割完毕
    private void HarverPlantComplete(IEvent data)
    {
        Farmland farmland = (Farmland)data.data;
        // Adds the farmland's proceeds to the cached coin total.
        playerManager.player.coin += farmland.Proceed.coin;
    }

    //设置偷菜功能开启状态
    private void SetStealState(IEvent data)
    {
        // The payload is an int: 1 turns stealing on and any other value turns it off, as
        // PlayerManager.SetStealState decides.
        int state = (int)data.data;
        playerManager.SetStealState(state);
    }

    private void UsingFertilizerRequest(IEvent data)
    {
        Farmland targetFarmland = (Farmland)data.data;
        if (playerManager.player.energy > 0)
        {
            // Paid with energy; the local count is only a precheck, the server reply updates it.
            messageSender.SendSinglePlantGrowingSpeedUpRequest(targetFarmland.id, PropId.Energy);
            Debug.LogWarningFormat("当前营养液剩余-->{0}", playerManager.player.energy);
        }
        else
        {
            // With energy at 0 or below, no request is sent; the target farmland is passed along
            // to the speed-up info panel.
            dispatcher.Dispatch(FarmEventType.HallOpenGrowingSpeedUPInfoPanel, targetFarmland);
        }
    }

    private void AccountUpdateCarBoxInfo(IEvent data) {
        // Forwards the car and box counts, which also advances the loading progress.
        PsCarBoxInfo resp = (PsCarBoxInfo)data.data;
        playerManager.UpdateCarBoxTimes(resp.carRemainingTimes, resp.boxRemainingTimes);
    }


    private void CheckStealState()
    {//检测偷菜功能的开启状态
        if (playerManager.GetStealState())
        {//已开启状态，无需任何关注
            return;
        }
        // PlayerPrefs.GetInt returns 0 for missing keys, so with no stored counts stealing unlocks
        // only if both thresholds are 0 or below.
        int orderCount =PlayerPrefs.GetInt(HallConst.CompleteOrderCount);
        int landCount = PlayerPrefs.GetInt(HallConst.UnlockFarmLandCount);
        playerManager.CheckStealState(orderCount, landCount);
        // StealIsOn fires only on the change from off to on, because an already-on state returned
        // earlier.
        if (playerManager.GetStealState())
        {
            dispatcher.Dispatch(FarmEventType.StealIsOn);
        }

    }
}
