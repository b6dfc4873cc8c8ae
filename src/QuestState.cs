/// <summary>
/// A quest as the panels show it: not finished, finished and claimable, reward taken.
/// </summary>
public enum QuestState
{
    not_pass = -1,
    pass = 0,
    reward = 1
}
