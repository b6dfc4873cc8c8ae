/*
 * When executed, adds three dispatcher listeners that pass daily-quest progress, reward and update
 * requests on to the injected DailyQuestMessageSender. Retain keeps the command alive after
 * Execute returns, so the handlers stay bound for later events.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class DailyQuestCommand : EventCommand {
    [Inject]
    public DailyQuestMessageSender messageSender { get; set; }

    public override void Execute() {
        Debug.Log("[DailyQuestCommand] DailyQuestCommand Execute start");

        // No Release is called anywhere here, so the command stays retained and its listeners
        // outlive this Execute call.
        Retain();

        dispatcher.AddListener(FarmEventType.DailyQuestGetProgressRequest, DailyQuestGetProgressRequest);
        dispatcher.AddListener(FarmEventType.DailyQuestGetRewardRequest, DailyQuestGetRewardRequest);
        dispatcher.AddListener(FarmEventType.DailyQuestUpdateProgressRequest, DailyQuestUpdateProgressRequest);

        Debug.Log("[DailyQuestCommand] DailyQuestCommand Execute finish");
    }

    /// <summary>
    /// Passes the whole event, while the other two handlers pass only its data payload.
    /// </summary>
    void DailyQuestGetProgressRequest(IEvent data) {
        messageSender.RequestDailyQuestProgress(data);
    }

    void DailyQuestGetRewardRequest(IEvent data) {
        messageSender.TakeRewardRequest(data.data);
    }

    void DailyQuestUpdateProgressRequest(IEvent data) {
        messageSender.UpdateProgressRequest(data.data);
    }
}
