/*
 * Tests the dog house's pet panel: adoption through an ad, and feeding. Each test first calls
 * StealTests.Stealer on the game. Open then enters the hall, waits for a logged stealState of
 * true, and clicks the dog house. Remaining food is shown through common_remainHour as hours left
 * out of 6, and remaining feeds through pet_remainFedCount.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PetTests
{

    static PetPanelView Open(Game game)
    {
        game.EnterHall();
        game.Until(() => game.Logged("\"stealState\":true"));
        game.Click(game.Panel<TinyFarmHallView>(), "DogHouse");
        game.Until(() => game.Panel<PetPanelView>() != null);
        return game.Panel<PetPanelView>();
    }

    [Fact]
    public void TheDogHouseOpensThePetPanelAndADogIsAdoptedThroughAnAd()
    {
        using (var game = new Game())
        {
            StealTests.Stealer(game);
            var view = Open(game);
            Assert.True(view.AdoptPet.activeSelf);
            Assert.False(view.FedPet.activeSelf);
            game.Click(view, "AdoptPet/AdoptBtn");
            game.Until(() => view.FedPet.activeSelf);
            Assert.Contains(R.strings.pet_adpotSuccess, game.Notices());
            Assert.False(view.AdoptPet.activeSelf);
            Assert.True(game.Player.HasPet);
            // It comes hungry, so it sleeps.
            Assert.Equal(R.strings.pet_restState, view.PetStateInfo.text);
            // A new dog has no food, shown as 0 of 6 hours.
            Assert.Equal(string.Format(R.strings.common_remainHour, 0, 6), view.RemainTime.text);
        }
    }

    [Fact]
    public void FeedingThroughAnAdAddsFoodAndAFullDogIsNotFed()
    {
        using (var game = new Game())
        {
            var player = StealTests.Stealer(game);
            player.Roll(Game.Server.Now);
            player.HasPet = true;
            // Food lasting 4 h 10 min is expected to show as 4.5 of 6 hours with the dog in its
            // protect state and 5 feeds left.
            player.FoodUntil = Game.Server.Now.AddHours(4).AddMinutes(10);
            var view = Open(game);
            game.Until(() => view.FedPet.activeSelf);
            Assert.Equal(string.Format(R.strings.common_remainHour, 4.5, 6), view.RemainTime.text);
            Assert.Equal(R.strings.pet_protectState, view.PetStateInfo.text);
            Assert.Equal(string.Format(R.strings.pet_remainFedCount, 5), view.RemainCount.text);

            game.Click(view, "FedPet/FedBtn");
            game.Until(() => view.RemainCount.text == string.Format(R.strings.pet_remainFedCount, 4));
            // One feed fills the food to the full 6 hours and leaves 4 feeds.
            Assert.Equal(string.Format(R.strings.common_remainHour, 6, 6), view.RemainTime.text);
            game.Click(view, "FedPet/FedBtn");
            // The full dog refuses the second feed with a notice, and a second later the server's
            // Feeds still reads 4.
            Assert.Contains(R.strings.pet_dogIsFedEnough, game.Notices());
            game.Frames(1);
            Assert.Equal(4, game.Player.Feeds);
        }
    }
}
