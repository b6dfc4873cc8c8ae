using strange.extensions.context.impl;
using UnityEngine;
using Xunit;

public class CarBoxTests
{
    static bool Active(Game game, string path) => game.Find(game.Panel<TinyFarmHallView>(), path).gameObject.activeSelf;

    static Player Client() => ((MVCSContext)Context.firstContext).injectionBinder.GetInstance<PlayerManager>().player;

    [Fact]
    public void TheTruckArrivesIsClaimedAndTheCountFalls()
    {
        using (var game = Game.InHall())
        {
            game.Until(() => Active(game, "CarBtn"));
            game.Click(game.Panel<TinyFarmHallView>(), "CarBtn");
            var panel = game.Panel<TransportCarInfoPanelView>();
            game.Click(panel, "InfoPanel/GetRewardBtn");
            game.Until(() => game.Find(panel, "RewardPanel").gameObject.activeSelf);
            Assert.Equal("营养液x1", Game.Text(panel, "RewardPanel/ItemInfo"));
            Assert.Equal(4, game.Player.Cars);
            Assert.True(game.Logged("eventLab=CarBoxCarReward"));
            Assert.Equal(4, Client().carRemainCount);
            Assert.Equal("4", Game.Text(game.Panel<TinyFarmBtnView>(), "BoosterCount"));

            game.Click(panel, "RewardPanel/QuitRewardPanelBtn");
            Assert.Null(game.Panel<TransportCarInfoPanelView>());
            Assert.False(Active(game, "CarBtn"));
            game.Until(() => Active(game, "CarBtn"));
        }
    }

    [Fact]
    public void TheChestAppearsIsClaimedAndTheCountFalls()
    {
        using (var game = Game.InHall())
        {
            game.Until(() => Active(game, "ChestController/Chest"));
            game.Click(game.Panel<TinyFarmHallView>(), "ChestController/Chest/ChestBtn");
            var panel = game.Panel<ChestInfoPanelView>();
            Assert.Equal(string.Format(R.strings.chest_chestRemainCount, 5), Game.Text(panel, "InfoPanel/RemianChestCount"));
            game.Click(panel, "InfoPanel/GetRewardBtn");
            game.Until(() => game.Find(panel, "RewardPanel").gameObject.activeSelf);
            Assert.Equal("金币x50", Game.Text(panel, "RewardPanel/ItemInfo"));
            Assert.Equal(4, game.Player.Boxes);
            Assert.True(game.Logged("eventLab=CarBoxBoxReward"));
            Assert.Equal(250, game.Player.Coin);

            game.Click(panel, "RewardPanel/QuitRewardPanelBtn");
            Assert.False(Active(game, "ChestController/Chest"));
            game.Until(() => Active(game, "ChestController/Chest"));
            game.Click(game.Panel<TinyFarmHallView>(), "ChestController/Chest/ChestBtn");
            Assert.Equal(string.Format(R.strings.chest_chestRemainCount, 4), Game.Text(game.Panel<ChestInfoPanelView>(), "InfoPanel/RemianChestCount"));
        }
    }

    [Fact]
    public void AnUnclaimedTruckAndChestLeaveAndComeBack()
    {
        using (var game = Game.InHall())
        {
            game.Until(() => Active(game, "ChestController/Chest"));
            game.Frames(17.5f);
            Assert.False(Active(game, "ChestController/Chest"));
            game.Until(() => Active(game, "ChestController/Chest"), 6);

            game.Until(() => Active(game, "CarBtn"));
            game.Frames(20.5f);
            Assert.False(Active(game, "CarBtn"));
            game.Until(() => Active(game, "CarBtn"));
        }
    }

    [Fact]
    public void NoTruckStartsWhenNoneRemain()
    {
        using (var game = Game.InHall(p => { p.Day = Game.Server.Now.Date; p.Cars = 0; p.Boxes = 5; }))
        {
            game.Frames(45);
            Assert.True(game.Logged(R.strings.log_noRemainCar));
            Assert.False(Active(game, "ActionCar"));
            Assert.False(Active(game, "CarBtn"));
        }
    }
}
