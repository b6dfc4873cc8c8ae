/*
 * Exercises stealing crops from other players: the unlock rules, spending tickets on targets,
 * adding tickets and refreshing targets through ads, and defence records arriving with the
 * heartbeat. Unlock raises a server player's orders and plots to the FarmServer thresholds,
 * Stealer signs up and unlocks a player, and Open enters the hall, waits for the server to report
 * stealing on, then opens the steal panel once its info is loaded. Tests edit PlayerState on the
 * server directly and take a lock on Game.Server.Players when the game is already running.
 */
using System;
using System.Linq;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StealTests
{

    // Sells the orders and buys the plots that turn stealing on.
    static PlayerState Unlock(PlayerState player)
    {
        // Unlocks exactly the first UnlockStealLandCount plots; ToList supplies the List ForEach
        // used to set each one.
        player.OrdersDone = FarmServer.UnlockStealOrderCount;
        player.Plots.Take(FarmServer.UnlockStealLandCount).ToList().ForEach(plot => plot.Unlocked = true);
        return player;
    }

    public static PlayerState Stealer(Game game) => Unlock(game.SignUp());

    static StealPanelView Open(Game game)
    {
        game.EnterHall();
        // Stealing turns on with the server's reply to gfunc_getGfuncInfo.
        game.Until(() => game.Logged("\"stealState\":true"));
        game.Click(game.Panel<TinyFarmBtnView>(), "TouCai");
        // The panel counts as open only once its StealInfo has been filled from the server reply.
        game.Until(() => game.Panel<StealPanelView>() != null && game.Panel<StealPanelView>().StealInfo != null);
        return game.Panel<StealPanelView>();
    }

    /// <summary>
    /// Builds a target with no victim player, crop 3 and the given dog flag, so a steal needs no
    /// victim backpack.
    /// </summary>
    static Target MadeUp(int id, string name, bool dog) =>
        new Target { Dog = dog, Crop = 3, Entry = new PsStealingVegeRecordEntry { id = id, nickname = name, imageUrl = "1" } };

    [Fact]
    public void TheStealButtonAndTheDogHouseShowTheUnlockRulesUntilStealingIsOn()
    {
        using (var game = new Game())
        {
            game.EnterHall();
            game.Click(game.Panel<TinyFarmBtnView>(), "TouCai");
            game.Click(game.Panel<TinyFarmHallView>(), "DogHouse");
            // Before unlocking, both the steal button and the dog house answer with notices and no
            // steal panel opens.
            Assert.Contains("完成2个订单并解锁6块土地开启", game.Notices());
            Assert.Contains(R.strings.hall_petLockNotice, game.Notices());
            Assert.Null(game.Panel<StealPanelView>());

            // The lock guards the shared player list while the running game may read it; the
            // relaunch makes the client pick up the change.
            lock (Game.Server.Players) Unlock(game.Player);
            game.Launch();
            var view = Open(game);
            // A freshly unlocked player starts with DailyTickets tickets, and each target row
            // shows its nickname and a steal button.
            Assert.Equal(string.Format(R.strings.steal_remainStealCount, PlayerState.DailyTickets), Game.Text(view, "RemainCount"));
            for (int i = 0; i < FarmServer.TargetCount; i++)
            {
                Assert.Equal(game.Player.Targets[i].Entry.nickname, Game.Text(view, "Bottom/Target" + (i + 1) + "/Name"));
                Assert.True(game.Find(view, "Bottom/Target" + (i + 1) + "/StealBtn").gameObject.activeSelf);
            }
        }
    }

    [Fact]
    public void StealingUsesATicketSearchesAndShowsTheCropOrTheDogThenNoTicketIsLeft()
    {
        using (var game = new Game())
        {
            var player = Stealer(game);
            player.Roll(Game.Server.Now);
            var victim = new PlayerState(1000) { Nickname = "邻居" };
            // The victim holds 5 of item 2; stealing crop 2 moves 2 of them, leaving 3 and giving
            // the stealer 2.
            victim.Backpack[2] = 5;
            player.Targets.AddRange(new[] { new Target { Victim = victim, Crop = 2, Entry = new PsStealingVegeRecordEntry { id = 1, nickname = "邻居" } },
                MadeUp(2, "张小花", true), MadeUp(3, "李大牛", false), MadeUp(4, "王果果", false) });
            // Two tickets cover the first two steals, so the third target is refused.
            player.Tickets = 2;
            var view = Open(game);

            game.Click(view, "Bottom/Target1/StealBtn");
            game.Until(() => view.SearchingPanel.activeSelf);
            game.Until(() => view.ResultPanel.activeSelf);
            Assert.False(view.SearchingPanel.activeSelf);
            Assert.Equal("玉米x2", view.ResultInfo.text);
            Assert.Equal(2, game.Player.Count(2));
            Assert.Equal(3, victim.Count(2));
            // The steal adds exactly one defence record to the victim, carrying the stealer's
            // nickname.
            Assert.Equal(game.Player.Nickname, victim.Defence.Single().nickname);
            game.Click(view, "ResultPanel/QuitBtn");
            Assert.Equal(string.Format(R.strings.steal_remainStealCount, 1), Game.Text(view, "RemainCount"));
            Assert.Equal(R.strings.steal_actionSuccess, Game.Text(view, "Bottom/Target1/Name/State"));
            Assert.Equal("x2", Game.Text(view, "Bottom/Target1/Result/Count"));

            // The second target has a dog, so the steal fails and the result shows the big dog
            // sprite.
            game.Click(view, "Bottom/Target2/StealBtn");
            game.Until(() => view.ResultPanel.activeSelf);
            Assert.Equal(R.strings.steal_failNotice, view.ResultInfo.text);
            Assert.Same(view.BigDogSprite, view.ResultSprite.sprite);
            game.Click(view, "ResultPanel/QuitBtn");
            Assert.Equal(R.strings.steal_actionFail, Game.Text(view, "Bottom/Target2/Name/State"));

            game.Click(view, "Bottom/Target3/StealBtn");
            // Without a ticket only the notice appears; no result panel opens and the target's
            // state stays 0.
            Assert.Contains(R.strings.steal_noTicket, game.Notices());
            game.Frames(3);
            Assert.False(view.ResultPanel.activeSelf);
            Assert.Equal(0, game.Player.Targets[2].Entry.state);
        }
    }

    [Fact]
    public void ATicketIsAddedThroughAnAdAndTheNextWaitsForItsCountdown()
    {
        using (var game = new Game())
        {
            Stealer(game);
            var view = Open(game);
            // The ad adds one ticket over DailyTickets and starts a 30-minute countdown on the
            // button.
            Assert.Equal(R.strings.steal_addCount, Game.Text(view, "AddChance/Time"));
            game.Click(view, "AddChance");
            game.Until(() => Game.Text(view, "RemainCount") == string.Format(R.strings.steal_remainStealCount, PlayerState.DailyTickets + 1));
            Assert.Equal("30:00", Game.Text(view, "AddChance/Time"));
            // Running 65 frames with a second argument of 1 moves the countdown 65 seconds: 30:00
            // becomes 28:55.
            game.Frames(65, 1);
            Assert.Equal("28:55", Game.Text(view, "AddChance/Time"));
            // A tap during the countdown adds no ticket.
            game.Click(view, "AddChance");
            game.Frames(1);
            Assert.Equal(PlayerState.DailyTickets + 1, game.Player.Tickets);

            // Shifting server time by TicketSeconds and running the rest of the client countdown,
            // TicketSeconds minus 65 more frames, ends the wait, so the next ad adds a second
            // ticket.
            Game.Server.TimeShift = TimeSpan.FromSeconds(FarmServer.TicketSeconds);
            game.Frames(FarmServer.TicketSeconds - 65, 1);
            Assert.Equal(R.strings.steal_addCount, Game.Text(view, "AddChance/Time"));
            game.Click(view, "AddChance");
            game.Until(() => game.Player.Tickets == PlayerState.DailyTickets + 2);
        }
    }

    [Fact]
    public void RefreshingThroughAnAdBringsNewTargets()
    {
        using (var game = new Game())
        {
            Stealer(game);
            var view = Open(game);
            // The refresh is detected by the first target's id changing, and must then match the
            // server's new first target.
            int before = view.StealInfo.targetList[0].id;
            game.Click(view, "GetNewList");
            game.Until(() => view.StealInfo.targetList[0].id != before);
            Assert.Equal(game.Player.Targets[0].Entry.id, view.StealInfo.targetList[0].id);
            for (int i = 0; i < FarmServer.TargetCount; i++)
            {
                Assert.Equal(game.Player.Targets[i].Entry.nickname, Game.Text(view, "Bottom/Target" + (i + 1) + "/Name"));
            }
        }
    }

    [Fact]
    public void TheHeartbeatBringsNewDefenceRecordsWithARedDotAndTheRecordsKeepTheirOrder()
    {
        using (var game = new Game())
        {
            var player = Stealer(game);
            // Each record loses item 1 in a number equal to its id, so record 2 shows x2.
            Func<int, string, PsStealingVegeRecordEntry> record = (id, name) =>
                new PsStealingVegeRecordEntry { id = id, state = 1, nickname = name, imageUrl = "1", lossPropId = 1, lossPropNumber = id };
            player.Defence.Add(record(1, "张小花"));
            var view = Open(game);
            game.Click(view, "QuitBtn");
            // The second record is added and queued as new under the lock while the game runs, so
            // the heartbeat can deliver it.
            lock (Game.Server.Players)
            {
                player.Defence.Add(record(2, "李大牛"));
                player.NewDefence.Enqueue(player.Defence[1]);
            }
            var dot = game.Find(game.Panel<TinyFarmBtnView>(), "TouCai/RedDot").gameObject;
            // The second argument bounds the wait for the heartbeat to light the red dot on the
            // steal button.
            game.Until(() => dot.activeSelf, 70);

            game.Click(game.Panel<TinyFarmBtnView>(), "TouCai");
            Assert.False(dot.activeSelf);
            Assert.True(view.NewRecordNotice.activeSelf);
            // Opening the records twice checks that the notice clears on the first view and the
            // order stays newest first.
            for (int open = 0; open < 2; open++)
            {
                game.Click(view, "RecordBtn");
                Assert.False(view.NewRecordNotice.activeSelf);
                Assert.Equal(new[] { "李大牛", "张小花" }, view.RecordContent.GetComponentsInChildren<Transform>()
                    .Where(t => t.name == "Name").Select(t => t.GetComponent<Text>().text));
                // Find returns the first record row, which is the newest, whose loss count is 2.
                Assert.Equal("x2", Game.Text(view, "RecordPanel/Content/Record(Clone)/Count"));
                game.Click(view, "RecordPanel/QuitBtn");
            }
        }
    }
}
