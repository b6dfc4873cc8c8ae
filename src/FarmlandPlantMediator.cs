/*
 * Links one FarmlandPlantView to the shared event dispatcher, the player's coins and a one-second
 * clock. OnRegister initialises the view and fills in local farmland data if none is set. It then
 * subscribes three ways. Taps and effects from the view are relayed as FarmEventType events.
 * Server completion events are filtered by farmland id and pushed into the view with SetData.
 * Every clock tick runs the view's countdown.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine.UI;

public class FarmlandPlantMediator : EventMediator {

    [Inject]
    public FarmlandPlantView view { get; set; }
    [Inject]
    public TimeMeter timeMeter { get; set; }
    [Inject]
    public PlayerManager playerManager { get; set; }

    public override void OnRegister()
    {
        // Init must come first so the tap button is wired; getPlantInfo runs only when no Farmland
        // is assigned, since later handlers read view.farmland.id.
        view.Init();
        if (view.farmland == null) {
            view.getPlantInfo();
        }
        view.dispatcher.AddListener(view.OnPlantStateChangeEvent, OnPlantStateChangeRequest);
        // This handler has no id filter, so every tick advances this land's countdown.
        timeMeter.AddListener(TimeMeter.OnOneSecondRunComplete, OnOneSecondRunComplete1);
        // These completion events all share OnFarmlandInfoUpdated, which ignores records that
        // belong to other lands.
        dispatcher.AddListener(FarmEventType.FarmlandPlantRequestComplete, OnFarmlandInfoUpdated);

        dispatcher.AddListener(FarmEventType.FarmlandHarvestPlantRequestComplete, OnFarmlandInfoUpdated);

        dispatcher.AddListener(FarmEventType.FarmlandSingelPlantGrowingSpeedUpComplete, OnFarmlandInfoUpdated);

        dispatcher.AddListener(FarmEventType.FarmlandUnlockRequestComplete, OnFarmlandInfoUpdated);

        dispatcher.AddListener(FarmEventType.FarmlandGlobalPlantGrowingSpeedUpComplete, OnFarmlandInfoUpdated);

        dispatcher.AddListener(FarmEventType.FarmResetAllPlant, ResetFarmLand);

        dispatcher.AddListener(FarmEventType.FarmlandInfoUpdated, OnFarmlandInfoUpdated);
        view.dispatcher.AddListener(view.GrowingSpeedUpRequestEvent, RequestGrowingSpeedUp);
        view.dispatcher.AddListener(PlantView.HarvestSuccessAnimation, PlayHavestAnimation);
        view.dispatcher.AddListener(PlantView.FreshNextLandState, FreshNextLandStateRequest);
        view.dispatcher.AddListener(PlantView.PlayPlantSound, PlayPlantSound);
        view.dispatcher.AddListener(PlantView.PlayHarvestSound, PlayHarvestSound);
        view.dispatcher.AddListener(PlantView.PlayBuildEffect, PlayBuildEffect);
        // The ad show and hide events arrive on the view's dispatcher and are passed on under the
        // same names through the mediator's dispatcher.
        view.dispatcher.AddListener(FarmEventType.HallShowNativeAD, ShowNativeAD);
        view.dispatcher.AddListener(FarmEventType.HallHideNativeAD, HideNativeAD);
        view.dispatcher.AddListener(view.ResetTimeLimit, ResetTimeLimit);
        view.dispatcher.AddListener(view.RemoveTimeLimit, RemoveTimeLimit);
        view.dispatcher.AddListener(PlantView.GrowComplete, SendGrowFinish);
    }
    void PlayBuildEffect()
    {
        // Passes the view itself as the event data.
        dispatcher.Dispatch(FarmEventType.HallShowBuildPrefab, view);
    }
    void PlayHarvestSound()
    {
        dispatcher.Dispatch(FarmEventType.AudioPlayHarvestSound);
    }
    void PlayPlantSound()
    {
        dispatcher.Dispatch(FarmEventType.AudioPlayPlantSound);
    }
    void SendGrowFinish()
    {
        dispatcher.Dispatch(FarmEventType.HallGuidePanelSpecialTag);
    }

    void ShowNativeAD()
    {
        dispatcher.Dispatch(FarmEventType.HallShowNativeAD);
    }
    void HideNativeAD()
    {
        dispatcher.Dispatch(FarmEventType.HallHideNativeAD);
    }
    void PlayHavestAnimation()
    {
        dispatcher.Dispatch(FarmEventType.FarmPlayHarvestrAnimation, view);
    }
    void FreshNextLandStateRequest()
    {
        // Raised by SetData when a land goes from LOCKED to IDLE: asks again for the land list and
        // for the SystemGetGfuncInfo data.
        dispatcher.Dispatch(FarmEventType.FarmlandFreshListInfoRequest);
        dispatcher.Dispatch(FarmEventType.SystemGetGfuncInfo);
    }
    void ResetTimeLimit()
    {

    }
    void RemoveTimeLimit()
    {

    }

    /// <summary>
    /// Id-filtered tick: counts down only when the event's data equals this land's id.
    /// </summary>
    protected virtual void OnOneSecondRunComplete(IEvent data)
    {
        if ((int)data.data == view.farmland.id)
        {
            view.OnTimeFunction();
        }
    }
    protected virtual void OnOneSecondRunComplete1()
    {
        view.OnTimeFunction();
    }

    /// <summary>
    /// 请求使用肥料
    /// </summary>
    /// <param name="data"></param>
    public void RequestGrowingSpeedUp(IEvent data)
    {
        // Forwards the Farmland record sent by ClickBtnAction as the event data.
        dispatcher.Dispatch(PlayerCommand.UsingFertilizerEvent, data.data);

    }

    /// <summary>
    /// 地块状态变化请求  收获植物，种植，解锁
    /// </summary>
    /// <param name="data"></param>
    protected void OnPlantStateChangeRequest(IEvent data)
    {
        // The data is the target state from ClickBtnAction; two tap cases send the same target, so
        // the current stateCode decides which request goes out.
        FarmlandState state = (FarmlandState)data.data;
        switch (state)
        {
            case FarmlandState.IDLE:
                // A WORK_DONE land asking for IDLE means a harvest; any other land asking for IDLE
                // came from LOCKED and is treated as an unlock.
                if (view.farmland.stateCode == (int)FarmlandState.WORK_DONE)
                {
                    Debug.LogWarningFormat("发送--{0}--收获请求", view.farmland.id);
                    dispatcher.Dispatch(FarmEventType.FarmlandHarvestPlantRequest, view.farmland.id);
                }
                else
                {
                    // Only a strict shortfall blocks: with unlockRequirement 2000, 1999 coins
                    // shows the notice and sends nothing, while 2000 coins sends the request.
                    if (playerManager.player.coin < view.farmland.unlockRequirement)
                    {
                        Debug.LogWarningFormat("解锁失败 当前金币--{0}--不足--{1}",playerManager.player.coin,view.farmland.unlockRequirement);
                        FarmLandNotice.ShowNotice(R.strings.farmland_notEnoughCoin, Vector3.zero, null);
                        return;
                    }
                    Debug.LogWarningFormat("发送--{0}--解锁请求", view.farmland.id);
                    dispatcher.Dispatch(FarmEventType.FarmlandUnlockRequest, view.farmland.id);
                }
                break;
            case FarmlandState.HEALTHY_WORKING:
                // HEALTHY_WORKING is asked for from TROUBLED, which opens the govern panel, or
                // from IDLE, which opens the plant info panel.
                if (view.farmland.stateCode == (int)FarmlandState.TROUBLED)
                {
                    // Sends a two-item array: the record and the sprite of the Plant/Plant1 child
                    // image.
                    dispatcher.Dispatch(FarmEventType.HallOpenGovernInfoPanel, new object[2] { view.farmland, view.transform.Find("Plant/Plant1").GetComponent<Image>().sprite });
                }
                else
                {
                    dispatcher.Dispatch(FarmEventType.HallOpenPlantInfoPanel, view.farmland);
                }
                break;
        }
    }

    /// <summary>
    /// 地块信息变化
    /// </summary>
    /// <param name="data"></param>
    private void OnFarmlandInfoUpdated(IEvent data)
    {
        // Every event routed here must carry a Farmland; records for other ids are dropped before
        // SetData.
        Farmland farm = (Farmland)data.data;
        if (farm.id != view.farmland.id)
        {
            return;
        }
        view.SetData(farm);
    }

    private void ResetFarmLand()
    {
        view.ResetFarmLand();
    }

}
