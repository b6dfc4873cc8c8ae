/*
 * Builds booster requests from the daily-quest list, reward and progress messages, sets questType
 * to BoosterTutorial on each and sends them through SendMessage.
 */
using Zalrevik;
using UnityEngine;

namespace TinyFarm.Booster
{
    public class BoosterMessageSender : BasedMessageSender
    {
        public void BoosterGetQuestRequest()
        {
            CsDailyQuestGetList request = new CsDailyQuestGetList();
            request.questType = (int) DailyQuestType.BoosterTutorial;
            SendMessage(request);
        }

        /// <summary>
        /// The id goes into questDefId; the list request above takes no id because it names only
        /// the quest type.
        /// </summary>
        public void BoosterGetQuestRewardRequset(int id)
        {
            CsDailyQuestGetReward request = new CsDailyQuestGetReward();
            request.questDefId = id;
            request.questType = (int) DailyQuestType.BoosterTutorial;
            SendMessage(request);
        }

        public void BoosterCompleteQuestRequest(int id)
        {
            CsDailyQuestUpdateProgress request = new CsDailyQuestUpdateProgress();
            request.questDefId = id;
            request.questType = (int) DailyQuestType.BoosterTutorial;
            SendMessage(request);
        }
    }
}
