/*
 * Connects the farm hall view to the rest of the game: view clicks become context events or panel
 * openings, and context events drive the view's animations, robot, transport car and chest.
 * Loading runs as a chain: HallLoadScInfoComplete requests pet info and starts the car and chest,
 * PetGetInfoSuccess sets up the robot, and each reports its own progress stage.
 * HallLoadingComplete then decides whether to open the guide panel.
 */
using DG.Tweening;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

public class TinyFarmHallMediator : EventMediator
{
    [Inject]
    public TinyFarmHallView view { get; set; }
    [Inject]
    public PopupMediator popupMediator { get; set; }

    /// <summary>
    /// Guard so the car and chest start at most once per mediator.
    /// </summary>
    private bool startCarBoxAction;
    [Inject]
    public FarmlandManager farmlandManager { get; set; }
    [Inject]
    public GameDefManager gameDefManager { get; set; }
    [Inject]
    public PlayerManager playerManager { get; set; }

    public override void OnRegister()
    {
        base.OnRegister();

        // The view is initialised before any of its events are hooked.
        view.Init();
        view.dispatcher.AddListener(view.ClickWareHouseEvent, ClickWareHouse);
        view.dispatcher.AddListener(view.ClickGlobalSpeedUpEvent, ClickGlobalSpeedUpEvent);
        view.dispatcher.AddListener(view.ClickTouCaiEvent, ClickTouCai);
        view.dispatcher.AddListener(view.ClickDogHouseEvent, ClickDogHouse);
        view.dispatcher.AddListener(view.ClickCarEvent, ClickCar);
        view.dispatcher.AddListener(view.ClickChestEvent, ClickChest);
        view.dispatcher.AddListener(AudioType.ButtonSound, PlayBtnSound);
        dispatcher.AddListener((FarmEventType.FarmPlayHarvestrAnimation), PlayHarvestrAnimation);
        dispatcher.AddListener(FarmEventType.SystemNotice, ShowNotice);
        dispatcher.AddListener(FarmEventType.HallStartTransportCarFresh, StartTransportCarFresh);
        dispatcher.AddListener(FarmEventType.HallRestartChestFresh, RestartChestFresh);
        dispatcher.AddListener(FarmEventType.HallStopTotalChest, HallStopTotalChest);
        dispatcher.AddListener(FarmEventType.PlayerInfoUpdated, OnPlayerInfoUpdated);

        
        dispatcher.AddListener(FarmEventType.HallLoadScInfoComplete, HallLoadingComplete);
        dispatcher.AddListener(FarmEventType.PetGetInfoSuccess, GetPetInfoSuccess);
        dispatcher.AddListener(FarmEventType.HallLoadingComplete, CheckGuidePanel);

        dispatcher.AddListener(FarmEventType.StealIsOn, StealIsOn);
        dispatcher.AddListener(FarmEventType.HallShowBuildPrefab, PlayBuildingPrefab);
    }

    void PlayBtnSound()
    {
        // Passes the view's button sound on as the context-wide AudioPlayBtnSound event.
        dispatcher.Dispatch(FarmEventType.AudioPlayBtnSound);
    }

    void CheckGuidePanel() 
    {
        Debug.LogWarning("检查教程是否需要激活");
        // The guide opens only when the player's GuideStep isn't GuideComplete and redGiftState is
        // 1; any other redGiftState skips it.
        if (playerManager.player.GuideStep != (int)HallConst.GuideStep.GuideComplete && gameDefManager.gameOptions.redGiftState == 1)
        {
            popupMediator.OpenPanel(PanelKeys.GuidePanel);
        }
    }


    #region LoadComplete
    void HallLoadingComplete()
    {
        // Pet info comes back through GetPetInfoSuccess, which reports the pet progress stage;
        // this method reports the hall stage itself.
        dispatcher.Dispatch(FarmEventType.PetGetInfoRequest);
        Debug.LogWarning("获取宠物信息");
        UpdateBoxCarInfo();
        Debug.LogWarning("更新宝箱和物资车信息");
        dispatcher.Dispatch(FarmEventType.HallUpdateLoadingProgress, TinyFarmLoadProgress.ProgressEnum.HallViewLoadComplete);
    }

    #endregion

    #region BuildingAnim
    private void PlayBuildingPrefab(IEvent data)
    {
        PlantView plantView = (PlantView)data.data;
        view.PlayBuildingPrefab(plantView);
    }
    #endregion
    #region PlayHarvestAnimation
    void PlayHarvestrAnimation(IEvent data)
    {
        PlantView plantView = (PlantView)data.data;
        // The plot's image path is refreshed from the manager before the animation so it uses the
        // current sprite for that id.
        plantView.farmland.plantImagePath = farmlandManager.GetPlantSprite(plantView.farmland.id);
        view.PlayHarvestrAnimation(plantView);
    }
    #endregion
    #region StealRobot
    void StealIsOn()
    {
        // Re-requesting pet info makes GetPetInfoSuccess rebuild the robot with the new steal
        // state.
        dispatcher.Dispatch(FarmEventType.PetGetInfoRequest);
    }
    void GetPetInfoSuccess(IEvent data)
    {
        
        PetClass pet = (PetClass)data.data;
        // The robot gets the pet data only while stealing is on, and is cleared otherwise; either
        // way PetLoadComplete is reported, including on later refreshes.
        if (playerManager.GetStealState())
        {
            view.RobotController.SetRobotState(pet);
        }
        else
        {
            view.RobotController.SetNoRobot();
        }
        dispatcher.Dispatch(FarmEventType.HallUpdateLoadingProgress, TinyFarmLoadProgress.ProgressEnum.PetLoadComplete);
        Debug.LogWarning("更新宠物信息完成");

    }
    #endregion

    #region RunAnimationCheck
    private void OnPlayerInfoUpdated(IEvent data)
    {
        Player player = (Player)data.data;
        view.StartDaoCaoRenAnimaitonCheck(player.globalEnergyRemain);
    }
    #endregion
    #region Button_Function
    void ClickDogHouse()
    {
        // The dog house does nothing unless redGiftState is 1; with stealing off it shows the
        // locked notice in place of the pet panel.
        if(gameDefManager.gameOptions.redGiftState != 1)
        {
            return;
        }
        
        if (playerManager.GetStealState())
        {
            dispatcher.Dispatch(FarmEventType.HallOpenPetPanel);
        }
        else
        {
            FarmLandNotice.ShowNotice(R.strings.hall_petLockNotice, Vector3.zero, null);
        }
    }
    void ClickWareHouse()
    {
        dispatcher.Dispatch(FarmEventType.HallOpenWarehouseInfoPanel);
    }
    void ClickCar()
    {
        dispatcher.Dispatch(FarmEventType.HallOpenTransportCarInfoPanel);
    }
    void ClickChest()
    {
        dispatcher.Dispatch(FarmEventType.HallOpenChestInfoPanel);
    }
    void ClickGlobalSpeedUpEvent()
    {
        dispatcher.Dispatch(FarmEventType.HallOpenGlobalSpeedUpInfoPanel);
    }
    void ClickTouCai()
    {
        popupMediator.OpenPanel(PanelKeys.StealPanel);
    }
    void StartTransportCarFresh()
    {
        view.ResetCarState();
    }
    void ShowNotice(IEvent data)
    {
        FarmLandNotice.ShowNotice((string)data.data, Vector3.zero, null);
    }
    void RestartChestFresh()
    {
        // Flags that a new chest is due, and stops the current chest action only when ReturnEndDg
        // is true.
        view.chestController.NextNewChest = true;
        if (view.chestController.ReturnEndDg())
        {
            view.chestController.StopAction();
        }
    }

    void HallStopTotalChest() 
    {
        view.chestController.StopAction();
    }

    void ClickInviteFirend()
    {
        popupMediator.OpenPanel(PanelKeys.LotteryPanel);
    }
    void ClickFertilizer()
    {
        dispatcher.Dispatch(FarmEventType.HallOpenFertilizerPanel);
    }
    void ClickCalender()
    {
        dispatcher.Dispatch(FarmEventType.HallOpenCalendarPanel);
    }
    void ClickDailyQuest()
    {
        dispatcher.Dispatch(FarmEventType.HallOpenDailyRequsetPanel);
    }
    void ClickIcon()
    {
        dispatcher.Dispatch(FarmEventType.HallOpenUserInfoPanel);
    }
    void ClickSellPlant()
    {
        dispatcher.Dispatch(FarmEventType.HallOpenOrderFormInfoPanel);
    }
    #endregion

    void UpdateBoxCarInfo()
    {
        // Returns only when both counts are zero; for example, 0 chests and 2 cars still starts
        // both the car and the chest.
        if(view.playerManager.player.chestRemainCount == 0 && view.playerManager.player.carRemainCount == 0)
        {
            return;
        }
        if(startCarBoxAction == false)
        {
            Debug.LogWarning("激活物资车和宝箱");
            startCarBoxAction = true;
            view.StartNewCar();
            // The chest controller gets the stay time from game options and StartNewChest as its
            // callback before the first chest starts.
            view.chestController.InitChestInfo(gameDefManager.gameOptions.chestStayTime, view.StartNewChest);
            view.StartNewChest();
        }
    }
}
