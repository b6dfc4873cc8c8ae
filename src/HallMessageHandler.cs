/*
 * Registers the hall's network message listeners when Execute runs, and turns server replies into
 * context events. Chest and transport car reward replies each become a "name x count" text and a
 * sprite path. Each is followed by a daily quest refresh, a car and box info update and a success
 * event. Guide step replies are only logged. Retain keeps the command alive, so its handlers
 * outlive Execute.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

/// <summary>
/// 处理从网络返回来的消息
/// </summary>
public class HallMessageHandler : EventCommand
{
    /// <summary>
    /// 使用注入方式获得的网络消息分发器
    /// </summary>
    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }

    /// <summary>
    /// 作用域内的界面消息分发器，一边MVC模型注入方式获得
    /// </summary>
    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher contextDispathcer { get; set; }

    [Inject]
    public FarmlandManager farmlandManager { get; set; }

    [Inject]
    public GameDefManager defManager { get; set; }

    /// <summary>
    /// 获得一个宝箱的奖励
    /// </summary>
    private void hall_getChestReward(IEvent data)
    {
        Debug.LogWarning("宝箱奖励获取成功");
        ScRecieveBoxReward resp = (ScRecieveBoxReward)data.data;

        PsGenericProp rewardProp = resp.rewardProp;

        // For a prop whose def name is Carrot with number 3, this yields "Carrotx3", with no
        // spaces.
        string rewardInfo = string.Format("{0}x{1}", defManager.GetPropDefById(rewardProp.id).name,
            rewardProp.number);
        // The path comes from the plant sprite lookup for the prop id; the chest view later loads
        // it with Resources.Load.
        string SpritePath = farmlandManager.GetPlantSprite(rewardProp.id);
        contextDispathcer.Dispatch(FarmEventType.DailyQuestGetProgressRequest);
        contextDispathcer.Dispatch(FarmEventType.AccountUpdateCarBoxInfo, resp.carBoxInfo);
        // A string array; the chest mediator reads index 0 as the text and index 1 as the sprite
        // path.
        contextDispathcer.Dispatch(FarmEventType.CarBoxRecieveChestRewardSuccess, new[] {rewardInfo, SpritePath});
    }

    private void hall_getTransportCarReward(IEvent data)
    {
        Debug.LogWarning("物资车奖励获取成功");
        ScRecieveCarReward resp = (ScRecieveCarReward)data.data;

        PsGenericProp rewardProp = resp.rewardProp;

        string rewardInfo = string.Format("{0}x{1}", defManager.GetPropDefById(rewardProp.id).name,
            rewardProp.number);
        string SpritePath = farmlandManager.GetPlantSprite(rewardProp.id);
        contextDispathcer.Dispatch(FarmEventType.DailyQuestGetProgressRequest);
        contextDispathcer.Dispatch(FarmEventType.AccountUpdateCarBoxInfo, resp.carBoxInfo);
        contextDispathcer.Dispatch(FarmEventType.CarBoxRecieveCarRewardSuccess, new[] {rewardInfo, SpritePath});
    }

    private void guide_setGuideStep(IEvent data)
    {
        ScGuideSetStep resp = (ScGuideSetStep)data.data;
        // The logged number is noviceStep + 1, so step 0 logs as step 1.
        Debug.LogWarning(string.Format("当前教程步骤进行到第{0}步", resp.noviceStep + 1));
    }

    public override void Execute()
    {
        Debug.Log("[farmLand] HallMessageHandler start.");
        this.Retain();

        //监听网络消息
        messageDispatcher.AddListener(FarmMessageType.carBox_receiveBoxReward, hall_getChestReward);
        messageDispatcher.AddListener(FarmMessageType.carBox_receiveCarReward, hall_getTransportCarReward);
        messageDispatcher.AddListener(FarmMessageType.guide_setGuideStep, guide_setGuideStep);

        Debug.Log("[farmLand] HallMessageHandler Initialized.");
    }
}
