/*
 * Opens the lottery wheel from the invite button and checks its slots, bag, draws, fragment
 * exchange and address form against the server's player state. Roll fixes the server's draw: a
 * test puts it in PlayerState.Rng under the server's player lock, and Next(maxValue) then returns
 * the chosen value. Open enters the hall if needed and waits until the draw button is enabled
 * before returning the view. Texts are read with Game.Text by child path, and refusals are checked
 * among the notices.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LotteryTests
{
    // The server's draw lands where this roll falls among the slots' weights.
    class Roll : System.Random
    {
        readonly int _value;
        public Roll(int value) { _value = value; }
        /// <summary>
        /// Ignores maxValue. With 65 the test expects the slot named 3, and with 45 the slot named
        /// 2.
        /// </summary>
        public override int Next(int maxValue) => _value;
    }


    static LotteryPanelView Open(Game game)
    {
        // Lets a test sign up and set the player before Open; otherwise the hall is entered here.
        if (game.Panel<TinyFarmHallView>() == null) game.EnterHall();
        game.Click(game.Panel<TinyFarmBtnView>(), "DownBtnGroup/InviteFriendBtn");
        // Waiting for the enabled button, not just the panel, leaves time for the view's data to
        // arrive before any click.
        game.Until(() => game.Panel<LotteryPanelView>() != null && game.Panel<LotteryPanelView>().ChouJiangBtn.enabled);
        return game.Panel<LotteryPanelView>();
    }

    [Fact]
    public void TheInviteButtonOpensTheWheelWithItsSlotsBagAndMarquee()
    {
        using (var game = new Game())
        {
            var view = Open(game);
            Assert.Equal("金币x100", Game.Text(view, "Wheel/1/2001"));
            Assert.Equal("0.3元话费碎片", Game.Text(view, "Wheel/2/4001"));
            Assert.Equal("金币x500", Game.Text(view, "Wheel/3/2001"));
            Assert.Equal("平板电脑碎片", Game.Text(view, "Wheel/8/4006"));
            Assert.Equal("0/50", Game.Text(view, "Bag/4005/Progress"));
            Assert.Equal(string.Format(R.strings.lottery_remianCount, 10), Game.Text(view, "RemainCount"));
            // The marquee line must hold a name masked as one character, three asterisks and one
            // character, and a prize text without the fragment character.
            Assert.Matches("^恭喜用户 .\\*\\*\\*. 获得[^碎]+$", Game.Text(view, "PaoMaDeng/Line1"));
        }
    }

    [Fact]
    public void AFreeDrawThenAnAdDrawSpinToTheServersSlotsAndThenTheDrawsRunOut()
    {
        using (var game = new Game())
        {
            // The player is made first so it exists on the server. It then gets two draws, one of
            // them free, and a fixed roll, all under the server's lock.
            game.SignUp();
            lock (Game.Server.Players)
            {
                game.Player.Roll(Game.Server.Now);
                game.Player.Draws = 2;
                game.Player.FreeDraws = 1;
                game.Player.Rng = new Roll(65);
            }
            // Coins are read before opening, so a gain of exactly 500 shows that the server
            // credited the slot it chose.
            int coins = game.Player.Coin;
            var view = Open(game);
            // The button's sprite tells which draw comes next: FreeDraw while a free one is left,
            // AdDraw after.
            Assert.Same(view.FreeDraw, view.ChouJiangBtn.GetComponent<Image>().sprite);
            game.Click(view, "ChouJiangBtn");
            game.Until(() => view.GetRewardPanel.activeSelf);
            // The second of the two coin slots, as the server chose.
            Assert.Equal("3", view.RewardCircle.name);
            Assert.Equal("金币x500", Game.Text(view, "GetRewardPanel/BG/Info"));
            Assert.Equal(coins + 500, game.Player.Coin);
            game.Click(view, "GetRewardPanel/BG/Confirm");
            Assert.Same(view.AdDraw, view.ChouJiangBtn.GetComponent<Image>().sprite);

            game.Player.Rng = new Roll(45);
            game.Click(view, "ChouJiangBtn");
            game.Until(() => view.GetRewardPanel.activeSelf);
            Assert.Equal("2", view.RewardCircle.name);
            // The fragment shows as 1 of 10 in the reward panel, the server's count for 4001
            // becomes 1, and the bag row shows the same after quitting.
            Assert.Equal("1/10", Game.Text(view, "GetRewardPanel/BG/Progress"));
            Assert.Equal(0, game.Player.FreeDraws);
            Assert.Equal(1, game.Player.Fragments[4001]);
            game.Click(view, "GetRewardPanel/BG/QuitBtn");
            Assert.Equal("1/10", Game.Text(view, "Bag/4001/Progress"));
            // With both draws spent, the count reads 0 and a further click gives only the no-draws
            // notice.
            Assert.Equal(string.Format(R.strings.lottery_remianCount, 0), Game.Text(view, "RemainCount"));

            game.Click(view, "ChouJiangBtn");
            Assert.Contains(R.strings.lottery_noDrawCount, game.Notices());
        }
    }

    [Fact]
    public void AFullSetOfFragmentsIsExchangedOnceAndAnIncompleteOneIsRefused()
    {
        using (var game = new Game())
        {
            // Ten fragments of 4001 make its exchange button active. 4002 has none, so a click on
            // it gives the not-enough notice.
            game.SignUp().Fragments[4001] = 10;
            var view = Open(game);
            Assert.True(game.Find(view, "Bag/4001/ExchangeBtn").gameObject.activeSelf);
            game.Click(view, "Bag/4002");
            Assert.Contains(R.strings.lottery_notEnoughPiece, game.Notices());

            game.Click(view, "Bag/4001");
            // After the exchange, 4001 is in the server's exchanged list and its row swaps the
            // exchange button for the State marker.
            game.Until(() => view.ExchangeSuccessPanel.activeSelf);
            Assert.Equal("0.3", Game.Text(view, "ExchangeSuccessPanel/TakeCashSuccessPanel/Count"));
            Assert.Contains(4001, game.Player.Exchanged);
            Assert.True(game.Find(view, "Bag/4001/State").gameObject.activeSelf);
            Assert.False(game.Find(view, "Bag/4001/ExchangeBtn").gameObject.activeSelf);
        }
    }

    [Fact]
    public void TheAddressFormRefusesShortFieldsAndKeepsAValidAddressOnTheDevice()
    {
        using (var game = new Game())
        {
            var view = Open(game);
            game.Click(view, "AddressBtn");
            // Each call fills the three inputs, saves, and compares the newest notice, which is
            // the last in the list.
            Action<string, string, string, string> save = (name, address, phone, notice) =>
            {
                view.NameInput.text = name;
                view.AddressInput.text = address;
                view.PhoneNumberInput.text = phone;
                game.Click(view, "AddressPanel/BG/Save");
                Assert.Equal(notice, game.Notices()[game.Notices().Count - 1]);
            };
            // The form refuses an empty or eleven-character name, a three-character address, and
            // phone numbers of 4 or 12 digits, and the panel stays open. It accepts a
            // two-character name, a six-character address and 11 digits, and then the panel
            // closes.
            save("", "北京市海淀区", "13800000000", R.strings.address_notTheNormalWayOfName);
            save("张三四五六七八九十一二", "北京市", "13800000000", R.strings.address_notTheNormalWayOfName);
            save("张三", "北京市", "13800000000", R.strings.address_notTheNormalWayOfAddress);
            save("张三", "北京市海淀区", "1380", R.strings.address_notTheNormalWayOfPhoneNumber);
            save("张三", "北京市海淀区", "138000000001", R.strings.address_notTheNormalWayOfPhoneNumber);
            Assert.True(view.AddressPanel.activeSelf);
            save("张三", "北京市海淀区", "13800000000", R.strings.address_saveSuccess);
            Assert.False(view.AddressPanel.activeSelf);

            // A relaunch keeps the data folder, so the form reopens filled from what was saved on
            // the device.
            game.Launch();
            view = Open(game);
            Assert.Equal("北京市海淀区", view.AddressInput.text);
            Assert.Equal("13800000000", view.PhoneNumberInput.text);
        }
    }
}
