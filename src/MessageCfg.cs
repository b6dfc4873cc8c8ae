/*
 * Registers every server message type with the shared two-way message mapping. Each entry pairs a
 * message type with a Cs-prefixed class in the first slot and an Sc-prefixed class in the second,
 * grouped by feature: account, system, user, farmland, warehouse, order form, check-in, daily
 * quest, lottery, car box, steal, pet and guide. The mapping is the single value that NetworkCfg
 * bound into the context, so these entries reach every component that is injected with it.
 */
using strange.extensions.context.impl;

public class MessageCfg {

    /// <summary>
    /// Needs NetworkCfg.DoContextConfig to have run first on the same context, because that call
    /// binds the TwoWayMessageMapping instance fetched here.
    /// </summary>
    public void DoContextConfig(MVCSContext context) {
        // The mapping is bound with ToValue, so this returns the one shared instance rather than a
        // new empty mapping.
        var twoWayMapping = context.injectionBinder.GetInstance<TwoWayMessageMapping>();

        // Account messages cover social sign-in, connecting a social account, listing connections,
        // and signing in again with an access token.
        twoWayMapping.AddMapping(FarmMessageType.account_signInSocial, typeof(CsAccountSignInSocial), typeof(ScAccountSignInSocial));
        twoWayMapping.AddMapping(FarmMessageType.account_connectSocial, typeof(CsAccountConnectSocial), typeof(ScAccountConnectSocial));
        twoWayMapping.AddMapping(FarmMessageType.account_getSocialConnections, typeof(CsAccountGetSocialConnections), typeof(ScAccountGetSocialConnections));
        twoWayMapping.AddMapping(FarmMessageType.account_signInAccessToken, typeof(CsAccountSignInAccessToken), typeof(ScAccountSignInAccessToken));

        twoWayMapping.AddMapping(FarmMessageType.system_keepAlive, typeof(CsSystemKeepAlive), typeof(ScSystemKeepAlive));
        // system_error has null in the first slot, so only its second-slot class is registered;
        // user_notifyPropertyUpdated below is the only other entry like this.
        twoWayMapping.AddMapping(FarmMessageType.system_error, null, typeof(ScSystemError));
        twoWayMapping.AddMapping(FarmMessageType.system_getGpvGameOptions, typeof(CsSystemGetGpvGameOptions), typeof(ScSystemGetGpvGameOptions));
        twoWayMapping.AddMapping(FarmMessageType.system_clientReport, typeof(CsSystemClientReport), typeof(ScSystemClientReport));
        // The gfunc info message uses classes with a Get prefix rather than a System one, so the
        // class names here do not follow the message group.
        twoWayMapping.AddMapping(FarmMessageType.system_getGfuncInfo, typeof(CsGetGfuncInfo), typeof(ScGetGfuncInfo));

        twoWayMapping.AddMapping(FarmMessageType.user_enterGame, typeof(CsUserEnterGame), typeof(ScUserEnterGame));
        twoWayMapping.AddMapping(FarmMessageType.user_getUserInfo, typeof(CsUserGetUserInfo), typeof(ScUserGetUserInfo));
        twoWayMapping.AddMapping(FarmMessageType.user_notifyPropertyUpdated, null, typeof(ScUserNotifyPropertyUpdated));
        
        // The farmland entries cover listing plots, unlocking, planting, harvesting, governing,
        // speeding up one plot or all plots, and reading speed-up state.
        twoWayMapping.AddMapping(FarmMessageType.farmland_getFarmlandList,typeof(CsFarmlandGetList),typeof(ScFarmlandGetList));
        twoWayMapping.AddMapping(FarmMessageType.farmland_unlock,typeof(CsFarmlandUnlock),typeof(ScFarmlandUnlock));
        twoWayMapping.AddMapping(FarmMessageType.farmland_plant,typeof(CsFarmlandPlant),typeof(ScFarmlandPlant));
        twoWayMapping.AddMapping(FarmMessageType.farmland_harvest,typeof(CsFarmlandHarvest),typeof(ScFarmlandHarvest));
        // farmland_govern is paired with the Repair classes, so the message name and the class
        // names differ.
        twoWayMapping.AddMapping(FarmMessageType.farmland_govern,typeof(CsFarmlandRepair),typeof(ScFarmlandRepair));
        twoWayMapping.AddMapping(FarmMessageType.farmland_speedUp,typeof(CsFarmlandSpeedUp),typeof(ScFarmlandSpeedUp));
        twoWayMapping.AddMapping(FarmMessageType.farmland_speedUpAll,typeof(CsFarmlandSpeedUpAll),typeof(ScFarmlandSpeedUpAll));
        twoWayMapping.AddMapping(FarmMessageType.farmland_getSpeedUp,typeof(CsFarmlandGetSpeedUp),typeof(ScFarmlandGetSpeedUp));
        
        // The warehouse bag message uses the Backpack item-list classes.
        twoWayMapping.AddMapping(FarmMessageType.wareHouse_getBag,typeof(CsBackpackGetItemList),typeof(ScBackpackGetItemList));
        
        // The order-form messages are paired with Market classes: the item list, the exchange for
        // an order reward, and the exchange record list.
        twoWayMapping.AddMapping(FarmMessageType.orderForm_getOrder,typeof(CsMarketGetItemList),typeof(ScMarketGetItemList));
        twoWayMapping.AddMapping(FarmMessageType.orderForm_takeOrderReward,typeof(CsMarketExchange),typeof(ScMarketExchange));
        twoWayMapping.AddMapping(FarmMessageType.orderForm_getRecord,typeof(CsMarketGetExchangeRecordList),typeof(ScMarketGetExchangeRecordList));
        
        // Check-in progress maps to the check-in info classes, and check-in reward maps to the
        // reward classes.
        twoWayMapping.AddMapping(FarmMessageType.checkin_getProgress,typeof(CsCheckInGetCheckInInfo),typeof(ScCheckInGetCheckInInfo));
        twoWayMapping.AddMapping(FarmMessageType.checkin_getReward,typeof(CsCheckInGetReward),typeof(ScCheckInGetReward));
        
        // Three daily-quest messages whose names match the progress, reward and update requests
        // that DailyQuestCommand passes on.
        twoWayMapping.AddMapping(FarmMessageType.dailyQuest_getProgress,typeof(CsDailyQuestGetList),typeof(ScDailyQuestGetList));
        twoWayMapping.AddMapping(FarmMessageType.dailyQuest_takeReward,typeof(CsDailyQuestGetReward),typeof(ScDailyQuestGetReward));
        twoWayMapping.AddMapping(FarmMessageType.dailyQuest_updateProgress,typeof(CsDailyQuestUpdateProgress),typeof(ScDailyQuestUpdateProgress));
        
        // The lottery entries cover reading the reward list, drawing, and exchanging items.
        twoWayMapping.AddMapping(FarmMessageType.lottery_getRewardList,typeof(CsGetLotteryInfo),typeof(ScGetLotteryInfo));
        twoWayMapping.AddMapping(FarmMessageType.lottery_playLottery,typeof(CsLotteryDraw),typeof(ScLotteryDraw));
        twoWayMapping.AddMapping(FarmMessageType.lottery_exchangeItem,typeof(CsLotteryExchangeItem),typeof(ScLotteryExchangeItem));
        
        // The car box entries cover reading box info and claiming box or car rewards.
        twoWayMapping.AddMapping(FarmMessageType.carBox_GetInfo,typeof(CsGetCarBoxInfo),typeof(ScGetCarBoxInfo));
        twoWayMapping.AddMapping(FarmMessageType.carBox_receiveBoxReward,typeof(CsRecieveBoxReward),typeof(ScRecieveBoxReward));
        twoWayMapping.AddMapping(FarmMessageType.carBox_receiveCarReward,typeof(CsRecieveCarReward),typeof(ScRecieveCarReward));
        
        // The steal entries cover listing targets, getting a steal result, adding a ticket,
        // refreshing targets and a heartbeat check.
        twoWayMapping.AddMapping(FarmMessageType.steal_getStealList,typeof(CsGetStealingVege),typeof(ScGetStealingVege));
        twoWayMapping.AddMapping(FarmMessageType.steal_getStealResult,typeof(CsStealVegeAttackTarget),typeof(ScStealVegeAttackTarget));
        twoWayMapping.AddMapping(FarmMessageType.steal_addTicket,typeof(CsStealVegeAddTicket),typeof(ScStealVegeAddTicket));
        twoWayMapping.AddMapping(FarmMessageType.steal_freshTargetList,typeof(CsFreshTargetUsers),typeof(ScFreshTargetUsers));
        twoWayMapping.AddMapping(FarmMessageType.steal_checkHeartBeat,typeof(CsStealVegeHeartBeat),typeof(ScStealVegeHeartBeat));
        
        // The pet entries cover reading pet info, feeding pet food and buying a pet.
        twoWayMapping.AddMapping(FarmMessageType.pet_getPetInfo,typeof(CsGetPetHouse),typeof(ScGetPetHouse));
        twoWayMapping.AddMapping(FarmMessageType.pet_feedPetFood,typeof(CsFeedPetFood),typeof(ScFeedPetFood));
        twoWayMapping.AddMapping(FarmMessageType.pet_buyPet,typeof(CsBuyPet),typeof(ScBuyPet));
        
        // The guide entry records the player's current guide step.
        twoWayMapping.AddMapping(FarmMessageType.guide_setGuideStep,typeof(CsGuideSetStep),typeof(ScGuideSetStep));
    }


}
