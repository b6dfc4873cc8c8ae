/// <summary>
/// A quest's funcType: DailyQuest is finished by watching a rewarded ad.
/// </summary>
public enum RequestType
{
    DailyQuest = 1
}
