/// <summary>
/// The quest list asked for: the daily quests, or the booster tutorial (fertilizer) quests.
/// </summary>
public enum DailyQuestType
{
    DailyQuest = 1,
    BoosterTutorial = 2
}
