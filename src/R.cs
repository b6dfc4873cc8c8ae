/*
 * Constant table: strings holds message codes and display texts, while audios and paths hold
 * resource paths. Some entries in strings hold text equal to their field name. Most hold Chinese
 * display text, and several have {0} or {1} placeholders filled with string.Format.
 */
using UnityEngine;

/// <summary>
/// 系统资源文件定义
/// </summary>
public class R
{
    /// <summary>
    /// Because these are readonly fields and not const, callers read the values at run time instead
    /// of copying them in at compile time.
    /// </summary>
    public static class strings
    {
        //所有资源定义成静态只读字段，以免被其它代码篡改

        #region Component
        public static readonly string common_oxygen = "common_oxygen"; //耗费氧气瓶
        public static readonly string common_sec_short = "common_sec_short"; //短时间
        public static readonly string common_collect = "common_collect"; //收获
        public static readonly string common_collect_ad = "common_collect_ad"; //视频收获
        public static readonly string common_start = "common_start";
        /// <summary>
        /// Unlike the entries above it in this region, this one holds display text and not its own
        /// name.
        /// </summary>
        public static readonly string common_yuan = "元";
        /// <summary>
        /// Two placeholders: string.Format(common_remainHour, 3, 8) gives "3/8小时".
        /// </summary>
        public static readonly string common_remainHour = "{0}/{1}小时";
        #endregion

        //farmland
        public static readonly string farmland_notEnoughCoin = "金币不足";
        public static readonly string hall_petLockNotice = "宠物在开启偷菜功能后开启";
        public static readonly string hall_noGlobalSpeedUpCount = "全体加速可用次数不足";
        public static readonly string hall_noSpeedUpCount = "单体加速可用次数不足";
        public static readonly string hall_userPanelZhuXiaoNotice = "请阅读并同意小小庄园用户注销协议";
        /// <summary>
        /// Step1 takes one argument and Step2 takes two. With 5 for the first and 2, 3 for the
        /// second, they read "完成5个订单并" and "2解锁3块土地开启".
        /// </summary>
        public static readonly string hall_stealLockStep1 = "完成{0}个订单并";
        public static readonly string hall_stealLockStep2 = "{0}解锁{1}块土地开启";
        //address
        public static readonly string address_notTheNormalWayOfName = "输入名字长度不符合规范";
        public static readonly string address_notTheNormalWayOfAddress = "输入地址长度不符合规范";
        public static readonly string address_notTheNormalWayOfPhoneNumber = "输入电话长度不符合规范";
        public static readonly string address_saveSuccess = "保存地址成功";
        //market
        public static readonly string market_unallowToExchange = "需要打卡15天可提现";
        public static readonly string market_notEnoughCount = "未达到要求数量";

        //calender
        public static readonly string calender_takeRewardRequire = "需打卡{0}天领取";
        public static readonly string calender_rewardInfo = "签到{0}天可领";
        public static readonly string calender_checkInProgress = "签到进度:使用{0}/{1}次全体加速";
        public static readonly string calender_alreadyTakeReward = "已领取";
        public static readonly string calender_canTakeReward = "可领取";
        //chest
        public static readonly string chest_chestRemainCount = "宝箱剩余领取次数:{0}";
        //speedUp
        public static readonly string speedUp_globalSpeedUpCount = "今天剩余全体加速{0}次";
        public static readonly string speedUp_globalSpeedUpInfo = "使用后全体立减{0}分钟";
        public static readonly string speedUp_speedUpCount = "今天剩余加速{0}次";
        public static readonly string speedUp_speedUpInfo = "使用后减少{0}分钟生产时间";
        //lottery
        public static readonly string lottery_notEnoughPiece = "碎片不足";
        public static readonly string lottery_noDrawCount = "抽奖次数不足";
        /// <summary>
        /// Placeholders fill in order: {0} before "至" and {1} after it.
        /// </summary>
        public static readonly string lottery_timeText = "活动时间:{0}至{1}";
        /// <summary>
        /// Three placeholders. Passing "ab", "yz" and "X" gives "恭喜用户 ab***yz 获得X", with the
        /// asterisks fixed in the text.
        /// </summary>
        public static readonly string lottety_paoMaDeng = "恭喜用户 {0}***{1} 获得{2}";
        public static readonly string lottery_remianCount = "剩余抽奖次数{0}";
        //popup--userInfo
        public static readonly string userInfo_version = "版本号:{0}";
        //pet.categroy:"energy" 元气值 "oxygen" 氧气值 喂养方式
        public static readonly string pet_dogIsFedEnough = "狗狗已经吃饱了，过会再喂吧";
        public static readonly string pet_remainFedCount = "今日剩余喂养次数:{0}";
        public static readonly string pet_fedOnceValue = "添加{0}个小时的狗粮";
        public static readonly string pet_restState = "狗粮不足,狗狗休息了";
        public static readonly string pet_adpotSuccess = "领养成功";
        public static readonly string pet_protectState = "狗狗正在保护你的庄园";

        //steal
        public static readonly string steal_noTicket = "偷菜次数不足";
        public static readonly string steal_remainStealCount = "今日剩余次数:{0}";
        public static readonly string steal_addCount = "增加次数";
        public static readonly string steal_actionSuccess = "偷菜成功";
        public static readonly string steal_actionFail = "偷菜失败";
        public static readonly string steal_failNotice = "你被主人家的狗狗发现";
        public static readonly string steal_stealRecord_success = "偷走了";
        public static readonly string steal_stealRecord_fail = "被狗发现";
        //ad
        public static readonly string ad_cdNotReady = "点击太频繁，{0}秒后可看视频";
        public static readonly string ad_loadNotReady = "观看太频繁，视频正在加载中";
        //booster
        public static readonly string booster_getRewardSuccess = "领取成功";
        /// <summary>
        /// The double space inside the text is part of the shown label. dailyQuest_takeReward holds
        /// the same text.
        /// </summary>
        public static readonly string booster_takeRewardNotice = "领  取";
        public static readonly string booster_doRequest = "去完成";
        //login
        public static readonly string login_firstLoginConfrimAgreement = "请先阅读并同意以上协议";
        public static readonly string login_confrimAgreement = "请先同意服务协议和隐私政策";
        public static readonly string login_quitGame = "确定要退出游戏吗";
        //dq
        public static readonly string dailyQuest_doQuest = "去完成";
        public static readonly string dailyQuest_takeReward = "领  取";
        //log
        public static readonly string log_farmlandNotice_noParent = "找不到指定的父节点";
        public static readonly string log_plantIsNull = "不存在想要种植的作物类";
        public static readonly string log_noRemainCar = "当前物资车剩余次数已为0";
        public static readonly string log_chestremainCount = "当前宝箱剩余次数为{0}";
    }
    ///////////////////////////////////////////////////////////////////////////////////////////////////////////
    public static class audios //assets/resources
    {
        /// <summary>
        /// These paths omit the file extension, which is the form Resources.Load takes.
        /// </summary>
        public const string bgm = "Audio/Commons/bgm";
        public const string fail = "Audio/Commons/fail";
    }
    public static class paths
    {
        /// <summary>
        /// Unlike strings, these are const, so their values are copied into calling code at compile
        /// time.
        /// </summary>
        public const string band_member_icon = "Images/BandMemberIcon";
        public const string band_member = "Images/BandMember";
    }
}
///////////////////////////////////////////////////////////////////////////////////////////////////////////
