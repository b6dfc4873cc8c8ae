/*
 * Checks the daily quest panel, the fertilizer quest panel and the check-in calendar against
 * server players prepared by Game.InHall, whose lambda sets today's counters, taken quests or
 * check-in days before the hall is entered. OpenQuests opens the quest panel and returns its shown
 * rows, and the tests then index those rows by position, so row order is part of what is asserted.
 * Each claim is checked both in the view's text and in the server player's coins, energy or taken
 * lists.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Daily quests, the fertilizer quests and the check-in calendar (issue 10).
public class QuestTests
{

    // Opens the daily quests from the button group; the rows once the server's list is drawn.
    static Transform[] OpenQuests(Game game)
    {
        game.Click(game.Panel<TinyFarmBtnView>(), "DownBtnGroup/DailyQuestBtn");
        // The rows are read only once the quest content is active; ?. keeps the wait false before
        // the panel exists.
        game.Until(() => game.Panel<DailyQuestInfoPanelView>()?.QuestContent.gameObject.activeSelf == true);
        var content = game.Panel<DailyQuestInfoPanelView>().QuestContent;
        // Children scaled to zero are left out, so the array holds only shown rows, in child
        // order.
        return Enumerable.Range(0, content.childCount).Select(content.GetChild).Where(r => r.localScale != Vector3.zero).ToArray();
    }


    [Fact]
    public void TheQuestListIsSortedByStateAndTheBadgeCountsClaimableQuests()
    {
        // Harvest 3 finishes the harvest quest, plant 1 leaves planting at 1/3, and quest 4 is
        // already taken, which places it last.
        using (var game = Game.InHall(p => { p.Today["harvest"] = 3; p.Today["draw"] = 1; p.QuestsTaken.Add(4); p.Today["plant"] = 1; }))
        {
            var badge = game.Find(game.Panel<TinyFarmBtnView>(), "DownBtnGroup/DailyQuestBtn/CompleteDailyQuestCount");
            game.Until(() => badge.gameObject.activeSelf);
            // The badge counts the one finished, untaken quest.
            Assert.Equal("1", Game.Text(badge, "Count"));

            var rows = OpenQuests(game);
            // The finished quest comes first, then the one in progress, then the rest, with the
            // taken quest last and its state text hidden.
            Assert.Equal(new[] { "收获作物", "种植作物", "观看视频", "幸运抽奖" }, rows.Select(r => Game.Text(r, "BG/QuestInfo")));
            Assert.Equal(new[] { R.strings.dailyQuest_takeReward, R.strings.dailyQuest_doQuest }, rows.Take(2).Select(r => Game.Text(r, "BG/QuestState/Text")));
            Assert.Equal("1/3", Game.Text(rows[1], "BG/ProgressText"));
            Assert.False(rows[3].Find("BG/QuestState/Text").gameObject.activeSelf);

            // The claimable quest's button shakes while the panel is open, and stops once it is closed.
            var shaking = rows[0].Find("BG/QuestState");
            // The second argument bounds the wait for the claim button to start shaking.
            game.Until(() => shaking.localEulerAngles != Vector3.zero, 5);
            game.Click(game.Panel<DailyQuestInfoPanelView>(), "BG/QuitBtn");
            // The angle captured right after closing must not change over five frames, showing the
            // shake stopped with the panel.
            var angle = shaking.localEulerAngles;
            game.Frames(5);
            Assert.Equal(angle, shaking.localEulerAngles);
        }
    }

    [Fact]
    public void AFinishedQuestIsClaimedWithFlyingCoinsAndTheRewardSound()
    {
        // Plant 3 finishes the planting quest, which therefore sorts to the first row.
        using (var game = Game.InHall(p => p.Today["plant"] = 3))
        {
            int coins = game.Player.Coin;
            var rows = OpenQuests(game);
            var effects = game.Root.transform.Find("Audio").GetComponentsInChildren<AudioSource>();
            game.Click(rows[0], "BG/QuestState");
            // After the claim the list is sorted again: the harvest quest moves up to row 0 and
            // the claimed planting quest drops to row 3.
            game.Until(() => game.Player.QuestsTaken.Contains(1) && Game.Text(rows[0], "BG/QuestInfo") == "收获作物");
            Assert.Contains(game.Root.transform.Find("Canvas").GetComponentsInChildren<Transform>(), t => t.name == "CoinPrefab(Clone)");
            Assert.Contains(effects.SelectMany(s => s.oneShots), c => c.name == "Audio/reward");
            Assert.Equal("种植作物", Game.Text(rows[3], "BG/QuestInfo"));
            // The coin label catches up to the 50-coin reward once the flying coins land, and the
            // coins are then removed.
            game.Until(() => game.Panel<TinyFarmBtnView>().CoinCount.text == (coins + 50).ToString());
            game.Until(() => !game.Root.transform.Find("Canvas").GetComponentsInChildren<Transform>().Any(t => t.name == "CoinPrefab(Clone)"), 5);
        }
    }

    [Fact]
    public void AnAdQuestAdvancesAfterTheRewardedAd()
    {
        using (var game = Game.InHall(p => { }))
        {
            var rows = OpenQuests(game);
            Assert.Equal("观看视频", Game.Text(rows[2], "BG/QuestInfo"));
            game.Click(rows[2], "BG/QuestState");
            // The ad quest's counter on the server rises to 1, and the row then shows 1/2 while
            // the panel stays open.
            game.Until(() => game.Player.Done("ad3") == 1);
            game.Until(() => Game.Text(rows[2], "BG/ProgressText") == "1/2");
            Assert.NotNull(game.Panel<DailyQuestInfoPanelView>());
        }
    }

    [Fact]
    public void AnUnfinishedFarmQuestIsNotClaimedButClosesThePanelToGoDoIt()
    {
        // Plant 2 leaves the planting quest one short of 3, so tapping it closes the panel and
        // sends no claim.
        using (var game = Game.InHall(p => p.Today["plant"] = 2))
        {
            var rows = OpenQuests(game);
            game.Click(rows[0], "BG/QuestState");
            game.Frames(1);
            Assert.Null(game.Panel<DailyQuestInfoPanelView>());
            Assert.False(game.Logged("msgtype=dailyQuest_receiveReward"));
            Assert.Empty(game.Player.QuestsTaken);
        }
    }

    [Fact]
    public void FertilizerQuestsAreFinishedByAnAdThenClaimed()
    {
        using (var game = Game.InHall(p => { }))
        {
            int energy = game.Player.Energy;
            game.Click(game.Panel<TinyFarmBtnView>(), "DownBtnGroup/FertilizerBtn");
            // The wait ends once the fertilizer list holds its three quest rows.
            game.Until(() => game.Panel<FertilizerInfoPanelView>()?.QuestList.childCount == 3);
            var row = game.Panel<FertilizerInfoPanelView>().QuestList.GetChild(0);
            Assert.Equal("营养液x1", Game.Text(row, "BG/QuestInfoSecond"));
            Assert.Equal(R.strings.booster_doRequest, Game.Text(row, "BG/QuestState/Text"));

            // The first tap runs the ad and turns the button into the claim notice; the second
            // claims one energy and disables the button.
            game.Click(row, "BG/QuestState");
            game.Until(() => Game.Text(row, "BG/QuestState/Text") == R.strings.booster_takeRewardNotice);
            game.Click(row, "BG/QuestState");
            game.Until(() => game.Notices().Contains(R.strings.booster_getRewardSuccess));
            Assert.Equal(energy + 1, game.Player.Energy);
            Assert.False(row.Find("BG/QuestState").GetComponent<Button>().interactable);
        }
    }

    [Fact]
    public void ACheckInRewardDueIsClaimedAndOneNotDueIsRefused()
    {
        // Three check-in days make the second box claimable while the third, which needs 7 days,
        // is not.
        using (var game = Game.InHall(p => p.CheckInDays = 3))
        {
            game.Click(game.Panel<TinyFarmBtnView>(), "DownBtnGroup/CalenderBtn");
            var calendar = game.Panel<CalenderInfoPanelView>();
            game.Until(() => calendar.DayCount.text == "3");
            var boxes = calendar.RewardList;
            Assert.Equal(R.strings.calender_canTakeReward, Game.Text(boxes, "Box2/Info"));
            Assert.Equal(string.Format(R.strings.calender_rewardInfo, 7), Game.Text(boxes, "Box3/Info"));

            // Tapping a box not yet due only shows the 7-day requirement and sends no claim
            // request.
            game.Click(boxes, "Box3/BG");
            Assert.Contains(string.Format(R.strings.calender_takeRewardRequire, 7), game.Notices());
            Assert.False(game.Logged("msgtype=farmCheckIn_receiveReward"));

            // Claiming the second box shows a reward of 0.5 and records day 3 in the server's
            // CheckInTaken.
            game.Click(boxes, "Box2/BG");
            game.Until(() => calendar.RewardSuccessPanel.activeSelf);
            Assert.Equal("0.5", calendar.RewardCount.text);
            game.Until(() => Game.Text(boxes, "Box2/Info") == R.strings.calender_alreadyTakeReward);
            Assert.Contains(3, game.Player.CheckInTaken);
        }
    }
}
