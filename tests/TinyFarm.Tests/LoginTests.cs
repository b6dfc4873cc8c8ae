/*
 * Drives sign-in through the login panel and the in-process server, then checks the hall header,
 * the token stored on the device and the log. InHall repeats the wait condition of Game.EnterHall.
 * Header reads a text under the button view. Sent counts outgoing messages by their msgtype marker
 * in the log. The tests cover a refused sign-in, a relaunch with a good or a replaced token, the
 * Android sign-in path, the minute timers, and a server error shown as a notice.
 */
using System.Linq;
using UnityEngine.UI;
using Xunit;

public class LoginTests
{
    internal static bool InHall(Game game) =>
        game.Panel<TinyFarmHallView>() != null && !game.Find(game.Root.transform, "Canvas/UIRoot/LoadingPanel").gameObject.activeSelf;

    internal static string Header(Game game, string name) => game.Find(game.Panel<TinyFarmBtnView>(), name).GetComponent<Text>().text;

    /// <summary>
    /// The space after the type keeps a message whose name only begins with this one from being
    /// counted, so each count is for that exact type.
    /// </summary>
    internal static int Sent(Game game, string type) => game.Log.Count(line => line.Contains("msgtype=" + type + " "));

    [Fact]
    public void GuestLoginEntersTheHall()
    {
        using (var game = new Game())
        {
            // A sign-in the server refuses comes back without a token and leaves the login panel up.
            StrangeIocUtils.GetInstance<IMessageDispatcher>().Dispatch(FarmMessageType.account_signInSocial, new ScAccountSignInSocial());
            game.Frames(2);
            Assert.NotNull(game.Panel<LoginView>());
            Assert.Null(game.Panel<TinyFarmHallView>());
            Assert.Equal("", new AccountLocalStorage().accessToken);

            // Signing up before EnterHall gives the server player 321 coins, so the header must
            // show exactly that number.
            game.SignUp().Coin = 321;
            game.EnterHall();
            Assert.Equal("321", Header(game, "CoinCount"));
            Assert.Equal(game.Player.Energy.ToString(), Header(game, "BoosterCount"));
            // Formats 1 with P0 in the current culture, so the expected full-progress text matches
            // whatever percent form that culture gives.
            Assert.Equal(1f.ToString("P0"), game.Find(game.Root.transform, "Canvas/UIRoot/LoadingPanel/Progress").GetComponent<Text>().text);
            Assert.Null(game.Panel<LoginView>());
            Assert.Equal(game.Player.Token, new AccountLocalStorage().accessToken);
        }
    }

    [Fact]
    public void ARelaunchSignsInWithTheStoredTokenAndARefusedOneIsWiped()
    {
        using (var game = new Game())
        {
            game.EnterHall();
            game.Launch();
            game.Until(() => InHall(game));
            // The first entry signs in socially and the relaunch uses the saved token, so after
            // both, each message type has gone out exactly once.
            Assert.Equal(1, Sent(game, "account_signInAccessToken"));
            Assert.Equal(1, Sent(game, "account_sign_in_social"));

            // Changing the token under the server's lock makes the stored one stale. The next
            // launch must stop at the login panel, empty the stored token, and raise the token
            // sign-in count to 2.
            lock (Game.Server.Players) game.Player.Token = "signed-in-elsewhere";
            game.Launch();
            Assert.NotNull(game.Panel<LoginView>());
            Assert.Equal("", new AccountLocalStorage().accessToken);
            Assert.Equal(2, Sent(game, "account_signInAccessToken"));
        }
    }

    [Fact]
    public void WechatSignInEntersTheHall()
    {
        // The Android platform goes into TINYFARM_PLATFORM through the constructor, and Dispose
        // clears it again.
        using (var game = new Game(platform: "Android"))
        {
            // A cancelled authorization returns to the login panel without asking WeChat again.
            var cancelled = new Zalrevik.WechatResponse(new System.Collections.Generic.Dictionary<string, object> { { "errcode", -2 } });
            // The response carries only an errcode. After two seconds the login panel is still up
            // and no social sign-in has gone out.
            StrangeIocUtils.GetContextDispatcher().Dispatch(Farm.FarmEventType.WechatSocialAuthorizeResp, cancelled);
            game.Frames(2);
            Assert.NotNull(game.Panel<LoginView>());
            Assert.Equal(0, Sent(game, "account_sign_in_social"));

            StrangeIocUtils.GetContextDispatcher().Dispatch(Farm.FarmEventType.AccountLoginWechatReq);
            game.Until(() => InHall(game));
            // The request is found in the log by its provider id field. The server player is then
            // looked up by the token now stored on the device, and its single connection must
            // carry that id.
            Assert.True(game.Logged("\"providerId\":\"7\""));
            lock (Game.Server.Players)
            {
                var player = Game.Server.Players.Find(p => p.Token == new AccountLocalStorage().accessToken);
                Assert.Equal("7", player.Connections.Single().providerId);
                Assert.Equal(player.Coin.ToString(), Header(game, "CoinCount"));
            }
        }
    }

    [Fact]
    public void KeepAliveAndOptionsGoOutEveryMinuteOnlyWhileSignedIn()
    {
        using (var game = new Game())
        {
            // Seventy seconds at the login panel send no keep-alive. The options count is recorded
            // rather than asserted, since some may already have gone out before sign-in.
            game.Frames(70);
            Assert.Equal(0, Sent(game, "system_keep_alive"));
            int options = Sent(game, "system_getGpvGameOptions");
            game.EnterHall();
            game.Frames(2);
            // Entering the hall sends one keep-alive and one more options request; 65 seconds
            // later a second of each has gone out. Both therefore repeat about every minute once
            // signed in.
            Assert.Equal(1, Sent(game, "system_keep_alive"));
            Assert.Equal(options + 1, Sent(game, "system_getGpvGameOptions"));
            game.Frames(65);
            Assert.Equal(2, Sent(game, "system_keep_alive"));
            Assert.Equal(options + 2, Sent(game, "system_getGpvGameOptions"));
        }
    }

    [Fact]
    public void AServerErrorIsShownAsANotice()
    {
        using (var game = new Game())
        {
            game.EnterHall();
            // Replacing the token after entry makes the next request come back with an error,
            // whose text is waited for among the rising notices.
            lock (Game.Server.Players) game.Player.Token = "signed-in-elsewhere";
            game.Click(game.Panel<TinyFarmBtnView>(), "DownBtnGroup/DailyQuestBtn");
            game.Until(() => game.Notices().Contains("未登录"));
        }
    }

    [Fact]
    public void APropertyPushMovesTheHeader()
    {
        using (var game = new Game())
        {
            game.EnterHall();
            game.Click(game.Panel<TinyFarmHallView>(), "FarmList/Farmland1/ClickBtn");
            game.Click(game.Panel<PlantPlantInfoPanelView>(), "ProduceBtn");
            // Planting costs 10 of the player's 200 coins, so the header reaching 190 shows that
            // the pushed property changed it.
            game.Until(() => Header(game, "CoinCount") == "190");
            Assert.Equal(190, game.Player.Coin);
        }
    }
}
