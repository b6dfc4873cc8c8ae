/*
 * Turns server steal replies into display models and rebroadcasts them on the context dispatcher.
 * Each listener casts the message payload to its reply type and converts the embedded server state
 * with ReturnStealVegeInfo and ReturnStealInfoClass. It then dispatches a success event that the
 * panel mediator consumes. The heartbeat reply also flags the stealing manager when another player
 * has stolen from this one.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using System.Collections.Generic;
using UnityEngine;

public class StealMessageHandler : EventCommand
{
    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }
    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher contextDispathcer { get; set; }
    [Inject]
    public GameDefManager defManager { get; set; }
    [Inject]
    public FarmlandManager farmlandManager { get; set; }
    [Inject]
    public StealingManager stealingManager { get; set; }
    public override void Execute()
    {
        messageDispatcher.AddListener(FarmMessageType.steal_getStealList, steal_getStealList);
        messageDispatcher.AddListener(FarmMessageType.steal_getStealResult, steal_getStealResult);
        messageDispatcher.AddListener(FarmMessageType.steal_addTicket, steal_addTicket);
        messageDispatcher.AddListener(FarmMessageType.steal_freshTargetList, steal_freshTargetList);
        messageDispatcher.AddListener(FarmMessageType.steal_checkHeartBeat, steal_checkHeartBeat);
        // Retain keeps this command, and with it the listeners above, alive after Execute returns.
        Retain();
    }


    private void steal_checkHeartBeat(IEvent data)
    {
		ScStealVegeHeartBeat message = (ScStealVegeHeartBeat)data.data;
        // A heartbeat reply without an enemy record raises no event, and the panel keeps its
        // current state.
        if (message.enemyRecord != null) {
            stealingManager.haveNewStealRecord = true;
            StealVegeInfo StealInfo = ReturnStealVegeInfo(message.stealingVege);
            StealInfoClass enemyRecord = ReturnStealInfoClass(message.enemyRecord);
            // The array order matters: index 0 is the record and index 1 the refreshed state,
            // which is how StealPanelMediator.StealGetNewRecord reads it.
            contextDispathcer.Dispatch(FarmEventType.StealGetNewRecord,new object[] { enemyRecord, StealInfo });
        }
    }

    private void steal_freshTargetList(IEvent data)
    {
        ScFreshTargetUsers message = (ScFreshTargetUsers)data.data;
        StealVegeInfo StealInfo = ReturnStealVegeInfo(message.stealingVege);
        contextDispathcer.Dispatch(FarmEventType.StealFreshNewListSuccess, StealInfo);
    }

    private void steal_addTicket(IEvent data)
    {
        ScStealVegeAddTicket message = (ScStealVegeAddTicket)data.data;
        StealVegeInfo StealInfo = ReturnStealVegeInfo(message.stealingVege);
        contextDispathcer.Dispatch(FarmEventType.StealAddCountSuccess, StealInfo);
    }

    private void steal_getStealList(IEvent data)
    {
        ScGetStealingVege message = (ScGetStealingVege)data.data;
        PsStealingVege info = message.stealingVege;
        StealVegeInfo StealInfo = ReturnStealVegeInfo(info);
        contextDispathcer.Dispatch(FarmEventType.StealGetStealListSuccess, StealInfo);
    }

    private void steal_getStealResult(IEvent data)
    {
        ScStealVegeAttackTarget message = (ScStealVegeAttackTarget)data.data;
        StealInfoClass stealResult = ReturnStealInfoClass(message.attackTarget);
        StealVegeInfo StealInfo = ReturnStealVegeInfo(message.stealingVege);
        // Same payload layout as the heartbeat event, with index 0 the steal result and index 1
        // the state; ShowStealResult unpacks it by these indices.
        contextDispathcer.Dispatch(FarmEventType.StealGetStealResultSuccess, new object[] { stealResult,StealInfo});
    }


    /// <summary>
    /// Builds a fresh StealVegeInfo with the ticket count, the countdown and converted target and
    /// defense-record lists, keeping server order. The argument and both of its lists are
    /// dereferenced without checks, so they must be non-null. Empty server lists give empty lists,
    /// not null.
    /// </summary>
    private StealVegeInfo ReturnStealVegeInfo(PsStealingVege info)
    {
        StealVegeInfo infoclass = new StealVegeInfo();
        infoclass.tickets = info.tickets;
        infoclass.addTicketCountDown = info.addTicketCountDown;
        infoclass.targetList = new List<StealInfoClass>();
        for (int i = 0; i < info.targetUsers.Count; i++)
        {
            StealInfoClass itemInfo = ReturnStealInfoClass(info.targetUsers[i]);
            infoclass.targetList.Add(itemInfo);
        }

        infoclass.recordList = new List<StealInfoClass>();
        for (int i = 0; i < info.defenseRecords.Count; i++) {
            StealInfoClass itemInfo = ReturnStealInfoClass(info.defenseRecords[i]);
            infoclass.recordList.Add(itemInfo);
        }

        return infoclass;
    }

    /// <summary>
    /// Copies ids, counts and state from a server entry and resolves the avatar icon from its image
    /// URL. It then looks up prop definitions for the loss prop and the reward prop.
    /// </summary>
    private StealInfoClass ReturnStealInfoClass(PsStealingVegeRecordEntry info)
    {
        StealInfoClass infoClass = new StealInfoClass();
        infoClass.id = info.id;
        infoClass.name = info.nickname;
        infoClass.iconPath = farmlandManager.GetIconSprite(info.imageUrl);
        infoClass.lossPropId = info.lossPropId;
        infoClass.lossPropNUmber = info.lossPropNumber;
        infoClass.rewardPropId = info.rewardPropId;
        infoClass.rewardPropNumber = info.rewardPropNumber;
        infoClass.state = info.state;
        PropDef lossProp = defManager.GetPropDefById(infoClass.lossPropId);
        // When no prop definition matches the id, the sprite path and name for that prop are left
        // null.
        if (lossProp != null)
        {
            infoClass.lossSpritePath = farmlandManager.GetPlantSprite(lossProp.id);
            infoClass.lossPropName = lossProp.name;
        }
        PropDef rewardProp = defManager.GetPropDefById(infoClass.rewardPropId);
        if (rewardProp != null)
        {
            infoClass.rewardSpritePath = farmlandManager.GetPlantSprite(rewardProp.id);
            infoClass.rewardPropName = rewardProp.name;
        }
        return infoClass;
    }
}
