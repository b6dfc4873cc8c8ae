/*
 * Lists the event identifiers the farm game uses, grouped by area: startup and ads; SDK, pre-login
 * and system setup; player; WeChat authorization; account; hall; farmland; daily quests; order
 * forms; calendar; boosters; lottery; warehouse; stealing; pets; car boxes; guide; and audio. Most
 * areas follow one shape: a command-setup entry and a MessageHandlerSetup entry, then Request
 * entries each answered by a Success or Complete entry. No member has an explicit value, so each
 * takes its position counted from 0.
 */
#pragma warning disable 1591

#region shortcuts

namespace Farm
{
    /// <summary>
    /// Adding, removing or reordering a member shifts the value of every later member, which
    /// changes any value that is stored, sent or compared as a number; appending at the end keeps
    /// existing values.
    /// </summary>
    public enum FarmEventType
    {
        /// <summary>
        /// First member, so GameStarted is 0 and the enum's default value.
        /// </summary>
        GameStarted,

        AdsCommonEvent,

        SdkCommandSetup,
        PreLoginCommandSetup,
        SystemCommandSetup,
        SystemMessageHandlerSetup,

        SystemNotice,
        /// <summary>
        /// Remote game options use a Request and Updated pair rather than Request and Success.
        /// </summary>
        SystemRemoteGameOptionsReq,
        SystemRemoteGameOptionsUpdated,
        SystemGetGfuncInfo,
        SystemResetPeriod,

        PlayerCommandSetup,
        PlayerMessageHandlerSetup,

        PlayerInfoUpdated,
        PlayerSetStealState,

        /// <summary>
        /// WeChat authorization uses Req and Resp names and has no setup entries of its own.
        /// </summary>
        WechatSocialAuthorizeReq,
        WechatSocialAuthorizeResp,

        AccountCommandSetup,
        AccountMessageHandlerSetup,
        /// <summary>
        /// The login flow has a start request, a device or WeChat login request, a success event,
        /// an entry to show the login panel and a logout request.
        /// </summary>
        AccountStartLoginReq,
        AccountLoginDeviceReq,
        AccountLoginWechatReq,
        AccountLoginSuccess,
        AccountShowLoginPanel,
        AccountLogoutRequest,
        AccountUpdateCarBoxInfo,

        HallCommandSetup,
        HallMessageHandlerSetup,
        HallEnterReq,

        /// <summary>
        /// Hall panel openers; several share a name with a PanelKeys member, such as
        /// HallOpenPetPanel and PanelKeys.PetPanel.
        /// </summary>
        HallOpenPlantInfoPanel,
        HallOpenGrowingSpeedUPInfoPanel,
        HallOpenGovernInfoPanel,
        HallOpenWarehouseInfoPanel,
        HallOpenOrderFormInfoPanel,
        HallOpenChestInfoPanel,
        HallOpenTransportCarInfoPanel,
        HallOpenGlobalSpeedUpInfoPanel,
        HallShowNativeAD,
        HallHideNativeAD,
        HallHideTotalActiveInfoPanel,
        HallOpenDailyRequsetPanel,
        HallOpenInviteFriendPanel,
        HallOpenFertilizerPanel,
        HallOpenCalendarPanel,
        HallOpenOrderFormRecordPanel,
        HallOpenUserInfoPanel,
        HallOpenPetPanel,

        /// <summary>
        /// Request then Complete pairs for transport car and chest rewards.
        /// </summary>
        HallGetTransportCarRewardRequest,
        HallGetTransportCarRewardComplete,

        HallGetChestRewardRequest,
        HallGetChestRewardComplete,

        HallStartTransportCarFresh,
        HallRestartChestFresh,
        HallStopTotalChest,

        HallOpenLoadingPanel,
        HallLoadingComplete,
        HallLoadScInfoComplete,
        HallUpdateLoadingProgress,
        HallGuidePanelSpecialTag,
        HallCheckStealState,
        HallShowBuildPrefab,
        HallCheckSpriteInterAD,
        HallShowSpriteInterAD,

        /// <summary>
        /// Each farmland request has a matching Complete entry, with separate single-plant and
        /// global speed-up pairs.
        /// </summary>
        FarmlandCommandStuep,
        FarmlandMessageHandlerSetup,
        FarmlandPlantRequest,
        FarmlandPlantRequestComplete,
        FarmlandUnlockRequest,
        FarmlandUnlockRequestComplete,
        FarmlandSingelPlantGrowingSpeedUpRequest,
        FarmlandSingelPlantGrowingSpeedUpComplete,
        FarmlandGlobalPlantGrowingSpeedUpRequest,
        FarmlandGlobalPlantGrowingSpeedUpComplete,
        FarmlandHarvestPlantRequest,
        FarmlandHarvestPlantRequestComplete,
        FarmlandGovernPlantRequest,
        FarmlandGovernPlantRequestComplete,
        FarmlandInfoUpdated,
        FarmlandListInfoUpdated,
        FarmlandFreshListInfoRequest,
        FarmPlayHarvestrAnimation,
        FarmResetAllPlant,

        DailyQuestCommandStuep,
        DailyQuestMessageHandlerSetup,
        DailyQuestGetProgressRequest,
        DailyQuestGetProgressSuccess,
        DailyQuestGetRewardRequest,
        DailyQuestGetRewardSuccess,
        DailyQuestUpdateProgressRequest,
        DailyQuestUpdateProgressSuccess,

        OrderFormCommandSetup,
        OrderFormMessageHandlerSetup,
        OrderFormOrderRequest,
        OrderFormGetOrderSuccess,
        OrderFormGetRewardRequest,
        OrderFormGetRewardSuccess,
        OrderFormGetRecordRequest,
        OrderFormGetRecordSuccess,

        CalenderCommandSetup,
        CalenderMessageHandlerSetup,
        CalenderGetCheckInProgressRequest,
        CalenderGetCheckInProgressSuccess,
        CalenderGetRewardRequest,
        CalenderGetRewardSuccess,

        BoosterCommandSetup,
        BoosterMessageHandlerSetup,
        BoosterGetQuestRequest,
        BoosterGetQuestComplete,
        BoosterCompleteQuestRequest,
        BoosterCompleteQuestSuccess,
        BoosterGetQuestRewardRequset,
        BoosterGetQuestRewardSuccess,

        LotteryCommandSetup,
        LotteryMessageHandlerSetup,
        LotteryGetRewardListRequest,
        LotteryGetRewardListSuccess,
        LotteryGetBagInfoRequest,
        LotteryGetBagInfoSuccess,
        LotteryPlayRequest,
        LotteryPlaySuccess,
        LotteryExchangeItemRequest,
        LotteryExchangeItemSuccess,

        WareHouseCommandSetup,
        WareHouseMessageHandlerSetup,
        WareHouseGetBagRequest,
        WareHouseGetBagSuccess,
        
        /// <summary>
        /// Stealing has Request and Success pairs, plus standalone ticket-time, new-record and
        /// on-state events.
        /// </summary>
        StealCommandSetup,
        StealMessageHandlerSetup,
        StealGetStealListRequest,
        StealGetStealListSuccess,
        StealGetStealResultRequest,
        StealGetStealResultSuccess,
        StealGetRecordRequest,
        StealGetRecordSuccess,
        StealAddCountRequest,
        StealAddCountSuccess,
        StealFreshNewListRequest,
        StealFreshNewListSuccess,
        StealAddTicketTimeFreshComplete,
        StealAddTicketTimeUpdate,
        StealGetNewRecord,
        StealIsOn,

        PetCommandSetup,
        PetMessageHandlerSetup,
        PetAdoptRequest,
        PetAdoptSuccess,
        PetFedRequest,
        PetFedSuccess,
        PetGetInfoRequest,
        PetGetInfoSuccess,

        /// <summary>
        /// Car box entries have no setup members, unlike most groups.
        /// </summary>
        CarBoxGetInfoRequest,
        CarBoxGetInfoSuccess,
        CarBoxRecieveChestRewardRequest,
        CarBoxRecieveChestRewardSuccess,
        CarBoxRecieveCarRewardRequest,
        CarBoxRecieveCarRewardSuccess,

        /// <summary>
        /// The guide has one entry and no setup members.
        /// </summary>
        GuideSetGuideStep,

        /// <summary>
        /// Audio has a setup entry and play or stop commands, with no reply entries.
        /// </summary>
        AudioCommandSteup,
        AudioStopBGM,
        AudioPlayBGM,
        AudioPlayBtnSound,
        AudioPlayEffect,
        AudioPlayHarvestSound,
        AudioPlayGetRewardSound,
        /// <summary>
        /// Last member, so its value is the member count minus one.
        /// </summary>
        AudioPlayPlantSound
    }
}

#pragma warning restore 1591

#endregion shortcuts
