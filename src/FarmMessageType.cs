public class FarmMessageType
{
    // 账号相关接口

    /// <summary>
    /// 三方平台登录
    /// </summary>
    public static readonly string account_signInSocial = "account_sign_in_social";

    /// <summary>
    /// 关联GPV账号与三方平台账号
    /// </summary>
    public static readonly string account_connectSocial = "account_connectSocial";

    /// <summary>
    /// 获取三方平台关联账号列表
    /// </summary>
    public static readonly string account_getSocialConnections = "account_getSocialConnections";

    /// <summary>
    /// 使用accessToken快速登录
    /// </summary>
    public static readonly string account_signInAccessToken = "account_signInAccessToken";

    // 系统服务相关的接口

    /// <summary>
    /// 保活请求
    /// </summary>
    public static readonly string system_keepAlive = "system_keep_alive";

    /// <summary>
    /// 错误信息上报
    /// </summary>
    public static readonly string system_error = "system_error";

    /// <summary>
    /// 客户端上报信息
    /// </summary>
    public static readonly string system_clientReport = "system_client_report";

    /// <summary>
    /// 获取游戏系统配置
    /// </summary>
    public static readonly string system_getGpvGameOptions = "system_getGpvGameOptions";

    /// <summary>
    /// 获取小游戏特殊配置
    /// </summary>
    public static readonly string system_getGfuncInfo = "gfunc_getGfuncInfo";

    // 玩家信息相关的接口

    /// <summary>
    /// 进入小游戏
    /// </summary>
    public static readonly string user_enterGame = "user_enterGame";

    /// <summary>
    /// 获取玩家游戏数据
    /// </summary>
    public static readonly string user_getUserInfo = "user_getUserInfo";

    /// <summary>
    /// 服务端玩家属性变化推送
    /// </summary>
    public static readonly string user_notifyPropertyUpdated = "user_notifyPropertyUpdated";

    // 农田相关接口

    /// <summary>
    /// 查询当前农场所有农田信息
    /// </summary>
    public static readonly string farmland_getFarmlandList = "farmland_getFarmlandList";

    /// <summary>
    /// 种植
    /// </summary>
    public static readonly string farmland_plant = "farmland_plant";

    /// <summary>
    /// 解锁农田(购买)
    /// </summary>
    public static readonly string farmland_unlock = "farmland_unlock";

    /// <summary>
    /// 加速农田成熟
    /// </summary>
    public static readonly string farmland_speedUp = "farmland_speedUp";
    /// <summary>
    /// Shared by hall_globalSpeedUp, so both names send the same message.
    /// </summary>
    public static readonly string farmland_speedUpAll = "farmland_speedUpAll";

    /// <summary>
    /// 收获
    /// </summary>
    public static readonly string farmland_harvest = "farmland_harvest";

    /// <summary>
    /// 维护
    /// </summary>
    public static readonly string farmland_govern = "farmland_repair";

    /// <summary>
    /// 获取加速农田 v1.7
    /// </summary>
    public static readonly string farmland_getSpeedUp = "farmland_getSpeedUp";

    // 大厅相关接口

    /// <summary>
    /// 全局加速
    /// </summary>
    public static readonly string hall_globalSpeedUp = farmland_speedUpAll;
    /// <summary>
    /// Message names must match the server strings exactly. The C# field name often differs from
    /// the wire name, as with checkin_getProgress.
    /// </summary>
    public static readonly string hall_getTransportCarReward = "hall_getTransportCarReward";
    public static readonly string hall_getChestReward = "hall_getChestReward";

    // 每日任务相关接口

    /// <summary>
    /// 每日任务:获取进度
    /// </summary>
    public static readonly string dailyQuest_getProgress = "dailyQuest_getQuestList";

    /// <summary>
    /// 每日任务:领取奖励
    /// </summary>
    public static readonly string dailyQuest_takeReward = "dailyQuest_receiveReward";

    /// <summary>
    /// 每日任务:更新任务进度(废弃)
    /// </summary>
    public static readonly string dailyQuest_updateProgress = "dailyQuest_addProgress";

    // 商城相关接口

    /// <summary>
    /// 商城:获取商品列表
    /// </summary>
    public static readonly string orderForm_getOrder = "market_getItemList";

    /// <summary>
    /// 商城:兑换商品
    /// </summary>
    public static readonly string orderForm_takeOrderReward = "market_exchange";

    /// <summary>
    /// 兑换记录
    /// </summary>
    public static readonly string orderForm_getRecord = "market_getExchangeRecordList";

    // 签到相关接口

    /// <summary>
    /// 获取签到页面信息
    /// </summary>
    public static readonly string checkin_getProgress = "farmCheckIn_getCheckInInfo";

    /// <summary>
    /// 领取签到奖励
    /// </summary>
    public static readonly string checkin_getReward = "farmCheckIn_receiveReward";

    // 催化剂相关接口
    public static readonly string booster_getProgress = "booster_getProgress";

    // 仓库相关接口
    public static readonly string wareHouse_getBag = "backpack_getItemList";

    // 扭蛋机相关接口

    /// <summary>
    /// 获取奖品信息
    /// </summary>
    public static readonly string lottery_getRewardList = "lottery_getLotteryInfo";

    /// <summary>
    /// 扭扭蛋 点击扭蛋按钮
    /// </summary>
    public static readonly string lottery_playLottery = "lottery_draw";

    /// <summary>
    /// 兑换
    /// </summary>
    public static readonly string lottery_exchangeItem = "lottery_exchange";

    // 偷菜模块相关接口

    /// <summary>
    /// 获取可偷管理员列表
    /// </summary>
    public static readonly string steal_getStealList = "stealingVege_getStealingVege";

    /// <summary>
    /// 获取偷菜记录
    /// </summary>
    public static readonly string steal_getRecordList = "steal_getRecordList";

    /// <summary>
    /// 获取偷菜结果
    /// </summary>
    public static readonly string steal_getStealResult = "stealingVege_attackTarget";

    /// <summary>
    /// 记录补充偷菜次数
    /// </summary>
    public static readonly string steal_addTicket = "stealingVege_addTicket";

    /// <summary>
    /// 刷新偷菜列表
    /// </summary>
    public static readonly string steal_freshTargetList = "stealingVege_refreshTargetUsers";

    /// <summary>
    /// 监护者心跳请求
    /// </summary>
    public static readonly string steal_checkHeartBeat = "stealingVege_checkHeartBeat";

    // 宠物相关接口

    /// <summary>
    /// 获取宠物信息
    /// </summary>
    public static readonly string pet_getPetInfo = "pet_getPetHouse";

    /// <summary>
    /// 购买新宠物
    /// </summary>
    public static readonly string pet_buyPet = "pet_buyPet";

    /// <summary>
    /// 喂食
    /// </summary>
    public static readonly string pet_feedPetFood = "pet_feedPetFood";


    // 运输车相关

    /// <summary>
    /// 获取运输车信息
    /// </summary>
    public static readonly string carBox_GetInfo = "carBox_getCarBoxInfo";

    /// <summary>
    /// 获取小车奖励
    /// </summary>
    public static readonly string carBox_receiveCarReward = "carBox_receiveCarReward";

    /// <summary>
    /// 开箱
    /// </summary>
    public static readonly string carBox_receiveBoxReward = "carBox_receiveBoxReward";

    // 新手引导相关接口

    /// <summary>
    /// 设置新手引导步数
    /// </summary>
    public static readonly string guide_setGuideStep = "user_modifyNoviceStep";
}
