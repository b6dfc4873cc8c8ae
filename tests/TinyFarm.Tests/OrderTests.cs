/*
 * Tests the order form, its records and the warehouse, each starting from Game.InHall with a
 * backpack set up on the server player. OpenOrders clicks SellPlant and waits until the first
 * row's name is filled. It returns the rows in child order: row 4 is the starter order for item 1,
 * and row 0 needs 5 of item 1. Sales are checked in the UI (reward panel, Complete marker,
 * progress text) and on the server through Player.Count and OrdersSold.
 */
using System.Linq;
using TinyFarm.WareHouse;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static QuestTests;

// The order form, its records and the warehouse (issue 11).
public class OrderTests
{
    // Opens the orders from the button group; the rows once drawn.
    static Transform[] OpenOrders(Game game)
    {
        game.Click(game.Panel<TinyFarmBtnView>(), "SellPlant");
        var content = game.Panel<OrderFormInfoPanelView>().Content;
        // Rows can exist before their texts are set, so the wait also requires a non-empty name on
        // the first row.
        game.Until(() => content.gameObject.activeSelf && content.childCount > 0 && Game.Text(content.GetChild(0), "BG/Name") != "");
        return Enumerable.Range(0, content.childCount).Select(content.GetChild).ToArray();
    }

    [Fact]
    public void AnOrderTheWarehouseCanFillIsSoldWithItsRewardShown()
    {
        // Three of item 1 fill the starter order, which needs 1, but not row 0, which needs 5. So
        // row 0 shows 3/5, and 2/5 once the sale has taken one.
        using (var game = Game.InHall(p => p.Backpack[1] = 3))
        {
            var rows = OpenOrders(game);
            Assert.Equal(5, rows.Length);
            Assert.Equal("新手订单:小麦", Game.Text(rows[4], "BG/Name"));
            Assert.Equal("1/1", Game.Text(rows[4], "BG/Slider/Progress"));
            Assert.Equal("3/5", Game.Text(rows[0], "BG/Slider/Progress"));
            Assert.Equal("0.3" + R.strings.common_yuan, Game.Text(rows[4], "BG/Reward"));
            Assert.Equal("TinyFarm/Order/xinren", rows[4].Find("BG/Tag").GetComponent<Image>().sprite.name);
            Assert.Equal("TinyFarm/Sprite/1", rows[4].Find("BG/PlantSprite").GetComponent<Image>().sprite.name);

            game.Click(rows[4], "BG/SellBtn");
            var panel = game.Panel<OrderFormInfoPanelView>();
            game.Until(() => panel.RewardPanel.activeSelf);
            Assert.Equal("0.3", panel.RewardCountText.text);
            // This order keeps the info text hidden; only the order under review shows it.
            Assert.False(panel.RewardInfoText.gameObject.activeSelf);
            Assert.Equal(2, game.Player.Count(1));
            // The Complete marker appears only after the reply, so it is waited for rather than
            // asserted at once.
            game.Until(() => rows[4].Find("BG/Complete").gameObject.activeSelf);
            Assert.False(rows[4].Find("BG/SellBtn").gameObject.activeSelf);
            Assert.Equal("2/5", Game.Text(rows[0], "BG/Slider/Progress"));
        }
    }

    [Fact]
    public void AnOrderTheWarehouseCannotFillIsRefusedWithItsNotice()
    {
        using (var game = Game.InHall(p => p.Backpack[1] = 1))
        {
            var rows = OpenOrders(game);
            game.Click(rows[0], "BG/SellBtn");
            Assert.Contains(R.strings.market_notEnoughCount, game.Notices());
            // A second and a half later no market_exchange message has been logged, so the refusal
            // came from the client alone.
            game.Frames(1.5f);
            Assert.False(game.Logged("msgtype=market_exchange"));

            // A row drawn before the crop left the warehouse: the server refuses the claim.
            lock (Game.Server.Players) game.Player.Backpack[1] = 0;
            // The row still shows the old count, so this click goes out. The server's refusal text
            // comes back as a notice, nothing is recorded as sold, and no reward panel opens.
            game.Click(rows[4], "BG/SellBtn");
            game.Until(() => game.Notices().Contains("未达到要求数量"));
            Assert.Empty(game.Player.OrdersSold);
            Assert.False(game.Panel<OrderFormInfoPanelView>().RewardPanel.activeSelf);
        }
    }

    [Fact]
    public void AnOrderUnderReviewShowsItsRewardWithTheReviewNote()
    {
        // Ten of item 3 and 15 check-in days let row 2 be sold. The reward panel shows 10 with the
        // review info text visible.
        using (var game = Game.InHall(p => { p.Backpack[3] = 10; p.CheckInDays = 15; }))
        {
            var rows = OpenOrders(game);
            Assert.Equal("需要打卡15天可提现", Game.Text(rows[2], "BG/ShenHeNotice"));
            game.Click(rows[2], "BG/SellBtn");
            var panel = game.Panel<OrderFormInfoPanelView>();
            game.Until(() => panel.RewardPanel.activeSelf);
            Assert.Equal("10", panel.RewardCountText.text);
            Assert.True(panel.RewardInfoText.gameObject.activeSelf);
        }
    }

    [Fact]
    public void TheRecordsListPastExchangesAndClosingReturnsToTheOrders()
    {
        using (var game = Game.InHall(p => p.Backpack[1] = 1))
        {
            var rows = OpenOrders(game);
            game.Click(game.Panel<OrderFormInfoPanelView>(), "OrderPanel/RecordBtn");
            var records = game.Panel<OrderFormRecordPanelView>();
            // With no exchanges yet the records panel shows NoRecord, and the order panel is
            // hidden while records are open.
            game.Until(() => records.NoRecord.activeSelf);
            Assert.Null(game.Panel<OrderFormInfoPanelView>());

            game.Click(records, "QuitBtn");
            game.Until(() => game.Panel<OrderFormInfoPanelView>()?.Content.gameObject.activeSelf == true);
            game.Click(rows[4], "BG/SellBtn");
            // Waiting on the server's count makes sure the sale went through before the records
            // are reopened.
            game.Until(() => game.Player.Count(1) == 0);
            game.Click(game.Panel<OrderFormInfoPanelView>(), "OrderPanel/RecordBtn");
            game.Until(() => records.Content.gameObject.activeSelf);
            Assert.False(records.NoRecord.activeSelf);
            var row = records.Content.GetChild(0);
            // The first record row's Info, Reward and Result texts are compared in that order.
            Assert.Equal(new[] { "新手订单:小麦", "0.3" + R.strings.common_yuan, "提现成功" }, new[] { "Info", "Reward", "Result" }.Select(f => Game.Text(row, "BG/" + f)));
        }
    }

    [Fact]
    public void TheWarehouseShowsAHarvestedCrop()
    {
        // Plot 1's crop ended a second before entry, so a click harvests it. That puts one of item
        // 1 in the backpack, which the warehouse lists with its count and sprite.
        using (var game = Game.InHall(p => p.Plots[0].End = Game.Server.Now.AddSeconds(-1)))
        {
            var hall = game.Panel<TinyFarmHallView>();
            game.Click(hall, "FarmList/Farmland1/ClickBtn");
            game.Until(() => game.Player.Count(1) == 1);
            game.Click(hall, "WareHouse");
            var warehouse = game.Panel<WarehouseInfoPanelView>();
            game.Until(() => warehouse.ItemList.gameObject.activeSelf);
            var item = warehouse.ItemList.GetChild(0);
            Assert.Equal("1", Game.Text(item, "Count"));
            Assert.Equal("TinyFarm/Sprite/1", item.GetComponent<Image>().sprite.name);
        }
    }

    [Fact]
    public void AnEmptyWarehouseShowsNoItems()
    {
        // An empty setup still signs up and rolls the player, so the warehouse opens with no items
        // at all.
        using (var game = Game.InHall(p => { }))
        {
            game.Click(game.Panel<TinyFarmHallView>(), "WareHouse");
            var warehouse = game.Panel<WarehouseInfoPanelView>();
            game.Until(() => warehouse.ItemList.gameObject.activeSelf);
            Assert.Equal(0, warehouse.ItemList.childCount);
        }
    }
}
