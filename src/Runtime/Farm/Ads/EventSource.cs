/*
 * Names the sources of ad events, each with an explicit value so reordering keeps the numbers;
 * Null is 0, the enum's default.
 */
#pragma warning disable 1591

namespace Farm.Ads
{
    public enum EventSource
    {
        Null = 0,
        ShowNativeAd = 1,
        ForcusIN = 2,
        BoosterReward = 3,
        DailyQuestReward = 4,
        CarBoxBoxReward = 5,
        CarBoxCarReward = 6,
        FarmLandSpeedUpAll = 7,
        FarmLandWeakHelp = 8,
        FarmLandSpeedUp = 9,
        FarmLandPlant = 10,
        LotteryDraw = 11,
        PetBuy = 12,
        PetFeedFood = 13,
        StealingAddTickets = 14,
        StealingRefreshTargets = 15
    }
}
