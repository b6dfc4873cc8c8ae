/*
 * Builds the client's daily quest requests, each tagged with the daily quest type, and sends them.
 * The claim and progress requests cast their object argument to DailyQuestClass and send its id as
 * questDefId; RequestDailyQuestProgress ignores its argument.
 */
using strange.extensions.mediation.impl;


public class DailyQuestMessageSender : BasedMessageSender {

    public void RequestDailyQuestProgress (object userInfo) {
        CsDailyQuestGetList msg = new CsDailyQuestGetList ();
        msg.questType = (int) DailyQuestType.DailyQuest;
        SendMessage (msg);
    }

    public void TakeRewardRequest (object obj) {
        var info = ((DailyQuestClass) obj);
        CsDailyQuestGetReward msg = new CsDailyQuestGetReward ();
        msg.questDefId = info.id;
        msg.questType = (int) DailyQuestType.DailyQuest;
        SendMessage (msg);
    }

    public void UpdateProgressRequest (object obj) {
        var info = ((DailyQuestClass) obj);
        CsDailyQuestUpdateProgress msg = new CsDailyQuestUpdateProgress ();
        msg.questDefId = info.id;
        msg.questType = (int) DailyQuestType.DailyQuest;
        SendMessage (msg);
    }
}
