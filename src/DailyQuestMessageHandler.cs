/*
 * Listens for the three daily quest server replies and turns their quest infos into
 * DailyQuestClass objects. It then raises a context event chosen by questType: daily quest replies
 * go to the panel's events and booster tutorial replies go to the booster events; any other type
 * raises nothing. Retain keeps the command alive after Execute so the listeners stay registered.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using System.Collections.Generic;

public class DailyQuestMessageHandler : EventCommand {

    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }

    [Inject (ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher contextDispathcer { get; set; }

    public override void Execute () {
        Debug.Log ("[DailyQuest] DailyQuestMessageHandler start.");
        Retain ();
        messageDispatcher.AddListener (FarmMessageType.dailyQuest_getProgress, dailyQuest_getProgress);
        messageDispatcher.AddListener (FarmMessageType.dailyQuest_takeReward, dailyQuest_takeReward);
        messageDispatcher.AddListener (FarmMessageType.dailyQuest_updateProgress, dailyQuest_updateProgress);
        Debug.Log ("[DailyQuest] DailyQuestMessageHandler start.");
    }

    void dailyQuest_getProgress (IEvent data) {
        // Entries are converted in the server's order; the daily quest mediator re-sorts them.
        var scMsg = data.data as ScDailyQuestGetList;
        var QuestList = new List<DailyQuestClass> ();
        for (int i = 0; i < scMsg.questList.Count; i++) {
            var info = scMsg.questList[i];
            DailyQuestClass dailyQuestInfo = GetOneQuestInfo (info);
            QuestList.Add (dailyQuestInfo);
        }
        if (scMsg.questType == (int) DailyQuestType.DailyQuest) {
            contextDispathcer.Dispatch (FarmEventType.DailyQuestGetProgressSuccess, QuestList);
        } else if (scMsg.questType == (int) DailyQuestType.BoosterTutorial) {
            contextDispathcer.Dispatch (FarmEventType.BoosterGetQuestComplete, QuestList);
        }
    }

    /// <summary>
    /// The reply carries one quest; for daily quests, the mediator swaps it into the list by
    /// questName.
    /// </summary>
    void dailyQuest_updateProgress (IEvent data) {
        var scMsg = data.data as ScDailyQuestUpdateProgress;
        var info = scMsg.questInfo;
        DailyQuestClass QuestInfo = GetOneQuestInfo (info);
        if (scMsg.questType == (int) DailyQuestType.DailyQuest) {
            contextDispathcer.Dispatch (FarmEventType.DailyQuestUpdateProgressSuccess, QuestInfo);
        } else if (scMsg.questType == (int) DailyQuestType.BoosterTutorial) {
            contextDispathcer.Dispatch (FarmEventType.BoosterCompleteQuestSuccess, QuestInfo);
        }
    }

    /// <summary>
    /// A daily quest reply here drives the panel's coin burst and re-sort.
    /// </summary>
    void dailyQuest_takeReward (IEvent data) {
        var scMsg = data.data as ScDailyQuestGetReward;
        var info = scMsg.questInfo;
        DailyQuestClass QuestInfo = GetOneQuestInfo (info);
        if (scMsg.questType == (int) DailyQuestType.DailyQuest) {
            contextDispathcer.Dispatch (FarmEventType.DailyQuestGetRewardSuccess, QuestInfo);
        } else if (scMsg.questType == (int) DailyQuestType.BoosterTutorial) {
            contextDispathcer.Dispatch (FarmEventType.BoosterGetQuestRewardSuccess, QuestInfo);
        }
    }

    /// <summary>
    /// Copies the display progress and the reward, and maps stateCode 1, 2 and 3 to not_pass, pass
    /// and reward. Any other code leaves questState as DailyQuestClass initialises it. The image
    /// path is a fixed folder plus the id, so id 7 gives TinyFarm/QuestInfo/7, which the view loads
    /// with Resources.Load.
    /// </summary>
    DailyQuestClass GetOneQuestInfo (PsQuestInfo info) {
        var dailyQuestInfo = new DailyQuestClass ();
        dailyQuestInfo.id = info.questDefId;
        dailyQuestInfo.questName = info.title;
        dailyQuestInfo.info = info.description;
        dailyQuestInfo.currentProgress = info.displayProgress;
        dailyQuestInfo.requireProgress = info.displayTotalProgress;
        dailyQuestInfo.funcType = info.funcType;
        switch (info.stateCode) {
            case 1:
                dailyQuestInfo.questState = (int) QuestState.not_pass;
                break;
            case 2:
                dailyQuestInfo.questState = (int) QuestState.pass;
                break;
            case 3:
                dailyQuestInfo.questState = (int) QuestState.reward;
                break;
        }
        dailyQuestInfo.reward = new DailyQuestClass.Reward ();
        dailyQuestInfo.reward.item = info.rewardProp.id;
        dailyQuestInfo.reward.count = info.rewardProp.number;
        dailyQuestInfo.imagePath = "TinyFarm/QuestInfo/" + dailyQuestInfo.id;
        return dailyQuestInfo;
    }
}
