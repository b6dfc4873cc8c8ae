/*
 * Tests the farm plots in the hall: countdowns, unlocking, planting, harvesting, treating and
 * speeding up. Grow sets a plot on the server player before entry. Plot ids count from 1 while
 * Plots is indexed from 0. Plot and Shows find the FarmlandN view and tell which notice child is
 * active. Sounds gathers the names of clips in each AudioSource's oneShots under the AudioPlayer.
 * The expected coin values assume the player starts with 200.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using TinyFarm.Audio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlotTests
{

    /// <summary>
    /// Unlocks the plot and sets its end the given seconds from the server's now. A negative value
    /// makes the crop already ripe, and a negative sickIn makes it already sick; a null sickIn
    /// clears SickAt.
    /// </summary>
    static void Grow(PlayerState p, int id, int seconds, int? sickIn = null)
    {
        Plot plot = p.Plots[id - 1];
        plot.Unlocked = true;
        plot.End = Game.Server.Now.AddSeconds(seconds);
        plot.SickAt = sickIn == null ? null : Game.Server.Now.AddSeconds(sickIn.Value);
    }

    static FarmlandPlantView Plot(Game game, int id) => game.Find(game.Panel<TinyFarmHallView>(), "FarmList/Farmland" + id).GetComponent<FarmlandPlantView>();

    static bool Shows(Game game, int id, string notice) => game.Find(Plot(game, id), notice).gameObject.activeSelf;


    static List<string> Sounds(Game game) =>
        game.Root.GetComponentInChildren<AudioPlayer>().GetComponentsInChildren<AudioSource>().SelectMany(s => s.oneShots).Select(c => c.name).ToList();

    [Fact]
    public void GrowingPlotsCountDownEachSecondAndTurnReadyOrSick()
    {
        using (var game = Game.InHall(p => { Grow(p, 1, 60); Grow(p, 2, 180, 30); }))
        {
            Assert.True(Shows(game, 1, "SpreadManureNotice"));
            Assert.True(Shows(game, 3, "LockedNotice"));
            Assert.Equal("200", Game.Text(Plot(game, 3), "LockedNotice/GoldCost"));
            string time = Game.Text(Plot(game, 1), "RemainTime/Time");
            game.Frames(2);
            // The fixed-width hh:mm:ss text can be compared ordinally, so after two seconds the
            // countdown must sort lower.
            Assert.True(string.CompareOrdinal(Game.Text(Plot(game, 1), "RemainTime/Time"), time) < 0);

            // Plot 2 turns sick 30 s in while plot 1, due at 60 s, still grows. After 30 s more
            // plot 1 is ready and its timer reads zero.
            game.Frames(30);
            Assert.True(Shows(game, 2, "SickNotice"));
            Assert.True(Shows(game, 1, "SpreadManureNotice"));
            game.Frames(30);
            Assert.True(Shows(game, 1, "HarvestNotice"));
            Assert.Equal("00:00:00", Game.Text(Plot(game, 1), "RemainTime/Time"));
        }
    }

    [Fact]
    public void UnlockingAPlotPaysPlaysTheBuildEffectAndFetchesTheNextPlot()
    {
        using (var game = Game.InHall())
        {
            // Unlocking plot 2 takes 100 coins, leaving 100. The build effect clone appears, and
            // plot 3 then shows as locked at 200.
            game.Click(Plot(game, 2), "ClickBtn");
            game.Until(() => Shows(game, 2, "PlantNotice"));
            Assert.Equal(100, game.Player.Coin);
            Assert.True(game.Find(Plot(game, 2), "JianZaoZhong(Clone)").gameObject.activeSelf);
            game.Until(() => Shows(game, 3, "LockedNotice"));
            Assert.Equal("200", Game.Text(Plot(game, 3), "LockedNotice/GoldCost"));
            // The header follows the server's change, so it is waited for rather than asserted.
            game.Until(() => Game.Text(game.Panel<TinyFarmBtnView>(), "CoinCount") == "100");
        }
    }

    [Fact]
    public void UnlockingWithTooFewCoinsOnlyShowsANotice()
    {
        using (var game = Game.InHall(p => p.Coin = 99))
        {
            // With 99 coins, one short of the price, the refusal comes from the client: after a
            // second no farmland_unlock message has been logged.
            game.Click(Plot(game, 2), "ClickBtn");
            Assert.Contains(R.strings.farmland_notEnoughCoin, game.Notices());
            game.Frames(1);
            Assert.False(game.Logged("msgtype=farmland_unlock"));
            Assert.True(Shows(game, 2, "LockedNotice"));
        }
    }

    [Fact]
    public void PlantingForCoinsStartsTheCropWithItsSound()
    {
        using (var game = Game.InHall())
        {
            game.Click(Plot(game, 1), "ClickBtn");
            var panel = game.Panel<PlantPlantInfoPanelView>();
            // The coin cost is 10, so the player drops from 200 to 190 once the crop starts.
            Assert.Equal("10", Game.Text(panel, "ProduceBtn/CoinCost"));
            game.Click(panel, "ProduceBtn");
            game.Until(() => Shows(game, 1, "SpreadManureNotice"));
            Assert.Null(game.Panel<PlantPlantInfoPanelView>());
            Assert.Equal(190, game.Player.Coin);
            Assert.Contains("Audio/plant", Sounds(game));
        }
    }

    [Fact]
    public void PlantingThroughARewardedAdCostsNoCoins()
    {
        using (var game = Game.InHall())
        {
            game.Click(Plot(game, 1), "ClickBtn");
            game.Click(game.Panel<PlantPlantInfoPanelView>(), "ADProduceBtn");
            game.Until(() => Shows(game, 1, "SpreadManureNotice"));
            Assert.Null(game.Panel<PlantPlantInfoPanelView>());
            // Planting through the ad leaves the 200 coins untouched.
            Assert.Equal(200, game.Player.Coin);
        }
    }

    [Fact]
    public void HarvestingFliesTheCropAndCoinsAndPlaysTheHarvestSound()
    {
        using (var game = Game.InHall(p => Grow(p, 1, -1)))
        {
            Assert.True(Shows(game, 1, "HarvestNotice"));
            game.Click(Plot(game, 1), "ClickBtn");
            game.Until(() => Shows(game, 1, "PlantNotice"));
            var hall = game.Panel<TinyFarmHallView>();
            Assert.Equal("TinyFarm/Sprite/1", game.Find(hall, "PlantPrefab(Clone)").GetComponent<Image>().sprite.name);
            // The harvest flies a crop sprite and ten coin clones to the header, and the reward
            // sound follows. One crop then reaches the backpack and the header reads 220, which is
            // 20 above 200.
            game.Until(() => game.Panel<TinyFarmBtnView>().GetComponentsInChildren<Transform>().Count(t => t.name == "CoinPrefab(Clone)") == 10);
            Assert.Contains("Audio/plant", Sounds(game));
            game.Frames(1.5f);
            Assert.Contains("Audio/reward", Sounds(game));
            Assert.Empty(hall.GetComponentsInChildren<Transform>().Where(t => t.name == "PlantPrefab(Clone)"));
            Assert.Equal(1, game.Player.Count(1));
            Assert.Equal("220", Game.Text(game.Panel<TinyFarmBtnView>(), "CoinCount"));
        }
    }

    [Fact]
    public void TreatingASickPlotAfterARewardedAdLetsItGrowOn()
    {
        // Sick ten seconds before entry and due in fifty, so the click opens the treat panel.
        // After the ad the server's SickAt is cleared and the plot grows again.
        using (var game = Game.InHall(p => Grow(p, 1, 50, -10)))
        {
            Assert.True(Shows(game, 1, "SickNotice"));
            game.Click(Plot(game, 1), "ClickBtn");
            game.Click(game.Panel<GovernInfoPanelView>(), "ADGovernBtn");
            game.Until(() => Shows(game, 1, "SpreadManureNotice"));
            Assert.Null(game.Panel<GovernInfoPanelView>());
            Assert.Null(game.Player.Plots[0].SickAt);
        }
    }

    [Fact]
    public void SpeedingUpOnePlotUsesEnergyThenTheSpeedUpPanelAndAnAd()
    {
        // 2000 s is 33:20. Spending the single energy point takes ten minutes off, giving 23:20
        // with no panel. The panel's confirm takes ten more, to 13:20, and leaves 9 single
        // speed-ups.
        using (var game = Game.InHall(p => { p.Energy = 1; Grow(p, 1, 2000); }))
        {
            game.Click(Plot(game, 1), "ClickBtn");
            game.Until(() => Game.Text(Plot(game, 1), "RemainTime/Time").StartsWith("00:23"));
            Assert.Null(game.Panel<GrowingSpeedUPInfoPanelView>());
            Assert.Equal(0, game.Player.Energy);

            game.Click(Plot(game, 1), "ClickBtn");
            var panel = game.Panel<GrowingSpeedUPInfoPanelView>();
            Assert.Equal(string.Format(R.strings.speedUp_speedUpCount, 10), Game.Text(panel, "RemainCount"));
            game.Click(panel, "ConfrimSpeedUpBtn");
            game.Until(() => Game.Text(Plot(game, 1), "RemainTime/Time").StartsWith("00:13"));
            Assert.Null(game.Panel<GrowingSpeedUPInfoPanelView>());
            Assert.Equal(9, game.Player.SingleSpeedUps);
        }
    }

    [Fact]
    public void TheScarecrowSpeedsUpEveryGrowingPlot()
    {
        // The scarecrow is expected to take 30 minutes off every growing plot: 2500 s (41:40)
        // becomes 11:40 and 2000 s (33:20) becomes 03:20. The global count drops from 5 to 4.
        using (var game = Game.InHall(p => { Grow(p, 1, 2000); Grow(p, 2, 2500); }))
        {
            game.Click(game.Panel<TinyFarmHallView>(), "DaoCaoRen");
            var panel = game.Panel<GlobalSpeedUPInfoPanelView>();
            Assert.Equal(string.Format(R.strings.speedUp_globalSpeedUpCount, 5), Game.Text(panel, "RemianCount"));
            game.Click(panel, "GetRewardBtn");
            game.Until(() => Game.Text(Plot(game, 2), "RemainTime/Time").StartsWith("00:11"));
            Assert.StartsWith("00:03", Game.Text(Plot(game, 1), "RemainTime/Time"));
            Assert.Null(game.Panel<GlobalSpeedUPInfoPanelView>());
            Assert.Equal(4, game.Player.AllSpeedUps);
        }
    }

    [Fact]
    public void WithNoSpeedUpLeftTheAdOnlyShowsANotice()
    {
        // With Day set to today and every count at zero, both speed-up buttons only raise their
        // notices, and no farmland_speedUp message goes out.
        using (var game = Game.InHall(p => { p.Day = Game.Server.Now.Date; p.Energy = 0; p.SingleSpeedUps = 0; p.AllSpeedUps = 0; Grow(p, 1, 2000); }))
        {
            game.Click(Plot(game, 1), "ClickBtn");
            game.Click(game.Panel<GrowingSpeedUPInfoPanelView>(), "ConfrimSpeedUpBtn");
            Assert.Contains(R.strings.hall_noSpeedUpCount, game.Notices());
            // The refused panel stays open and is quit by hand before the scarecrow is tried.
            Assert.NotNull(game.Panel<GrowingSpeedUPInfoPanelView>());
            game.Click(game.Panel<GrowingSpeedUPInfoPanelView>(), "QuitBtn");

            game.Click(game.Panel<TinyFarmHallView>(), "DaoCaoRen");
            game.Click(game.Panel<GlobalSpeedUPInfoPanelView>(), "GetRewardBtn");
            Assert.Contains(R.strings.hall_noGlobalSpeedUpCount, game.Notices());
            game.Frames(1);
            Assert.False(game.Logged("msgtype=farmland_speedUp"));
        }
    }
}
