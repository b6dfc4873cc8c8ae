/*
 * Drives the running game through the hall's profile panel, the novice guide and the music toggle,
 * and asserts on panel text, the server player's saved state, logged requests and played sounds.
 * Each test builds a Game inside a using block, moves it forward with clicks, game.Until
 * conditions and game.Frames counts, and reads or edits Game.Server directly to set up and check
 * players. LoginTests supplies the hall check and the count of sent requests, so several asserts
 * depend on how many requests went out before a given point.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProfileTests
{

    /// <summary>
    /// Looks up a named child of the root's Audio object; Transform.Find returns null for a missing
    /// name, so a wrong name throws at GetComponent instead of failing an assert.
    /// </summary>
    internal static AudioSource Source(Game game, string name) => game.Root.transform.Find("Audio/" + name).GetComponent<AudioSource>();

    [Fact]
    public void TheProfileShowsThePlayerAndLogoutReturnsToTheLoginPanel()
    {
        using (var game = new Game(platform: "Android"))
        {
            // Login is started by dispatching the WeChat login event straight to the context's
            // dispatcher, with no login button clicked.
            StrangeIocUtils.GetContextDispatcher().Dispatch(Farm.FarmEventType.AccountLoginWechatReq);
            game.Until(() => LoginTests.InHall(game));
            // The signed-in player is found by matching server tokens against the access token the
            // client stored, which ties every later assert to this login.
            var player = Game.Server.Players.Find(p => p.Token == new AccountLocalStorage().accessToken);
            game.Click(game.Panel<TinyFarmBtnView>(), "IconBtn");
            var profile = game.Panel<UserInfoPanelView>();
            Assert.Equal(player.Nickname, Game.Text(profile, "NameText"));
            Assert.Equal("ID:" + player.Id, Game.Text(profile, "ID"));
            Assert.Equal(string.Format(R.strings.userInfo_version, Application.version), Game.Text(profile, "Version"));
            // The icon arrives after the panel opens, so the test waits; the ?. keeps the
            // condition false while no sprite is set.
            game.Until(() => profile.Icon.sprite?.name == player.ImageUrl);
            // The click sound is checked by clip name among the one-shots recorded on the Effect1
            // source.
            Assert.Contains(Resources.Load<AudioClip>("Audio/button").name, Source(game, "Effect1").oneShots.Select(c => c.name));

            // Logging out must show the login panel, clear the stored token to an empty string and
            // put plot 1's state code back to 0.
            game.Click(profile, "QuitLogin");
            Assert.NotNull(game.Panel<LoginView>());
            Assert.Equal("", new AccountLocalStorage().accessToken);
            // Passing true includes inactive plant views; Single throws unless exactly one view
            // holds plot id 1.
            Assert.Equal(0, game.Root.GetComponentsInChildren<FarmlandPlantView>(true).Single(v => v.farmland.id == 1).farmland.stateCode);
            // The keep-alive count is taken, then 65 frames pass; an unchanged count shows the
            // heartbeat stopped with the logout.
            int keepAlives = LoginTests.Sent(game, "system_keep_alive");
            game.Frames(65);
            Assert.Equal(keepAlives, LoginTests.Sent(game, "system_keep_alive"));
        }
    }

    [Fact]
    public void PolicyPagesOpenAndAccountDeletionWaitsForItsAgreement()
    {
        using (var game = new Game())
        {
            game.EnterHall();
            game.Click(game.Panel<TinyFarmBtnView>(), "IconBtn");
            var profile = game.Panel<UserInfoPanelView>();
            game.Click(profile, "YinSiZhengCe");
            game.Click(profile, "YongHuXieYi");
            // Each policy button logs its own OpenURL line; both are checked after both clicks.
            Assert.True(game.Logged("OpenURL http://www.studio.example/privacy_policy/tinyfarm_privacy.html"));
            Assert.True(game.Logged("OpenURL https://studio.example/privacy_policy/tinyfarm_privacy_user_reg.html"));

            game.Click(profile, "ZhuXiaoZhangHu");
            game.Click(profile, "LogOutPanel/ZhuXiaoXieYiBtn");
            Assert.True(game.Logged("OpenURL https://studio.example/privacy_policy/tinyfarm_privacy_user_delete.html"));
            // Confirming before LogOutToggle is ticked only raises the notice and leaves the
            // deletion panel open.
            game.Click(profile, "LogOutPanel/LogOutConfrimBtn");
            Assert.Contains(R.strings.hall_userPanelZhuXiaoNotice, game.Notices());
            Assert.True(game.Find(profile, "LogOutPanel").gameObject.activeSelf);
            // With the toggle ticked the same confirm closes the panel and logs the deletion line.
            game.Click(profile, "LogOutPanel/LogOutToggle");
            game.Click(profile, "LogOutPanel/LogOutConfrimBtn");
            Assert.False(game.Find(profile, "LogOutPanel").gameObject.activeSelf);
            Assert.True(game.Logged("注销账户"));
        }
    }

    [Fact]
    public void TheGuideRunsItsSixStepsOnceSavingEach()
    {
        using (var game = new Game())
        {
            // The player signed up with argument 0 gets the guide panel on entering the hall,
            // which this test relies on.
            game.SignUp(0);
            game.EnterHall();
            var guide = game.Panel<GuidePanelView>();
            // Tap i must save saved[i]: steps one to five save 1 to 5 and the sixth saves 100, so
            // after tap i exactly i + 1 modifyNoviceStep requests have been sent.
            var steps = new[] { "Step1/Button", "Step2/ProduceBtn(Clone)", "Step3/Button", "Step4/Button", "Step5/Button", "Step6/Button" };
            var saved = new[] { 1, 2, 3, 4, 5, 100 };
            for (int i = 0; i < steps.Length; i++)
            {
                // The ?. yields a null bool? while the button is missing, so == true keeps the
                // wait going until it exists and is active.
                game.Until(() => guide.transform.Find(steps[i])?.gameObject.activeInHierarchy == true);
                if (i == 5)
                {
                    // Step 6 copies the wheat order that the first harvest can fill: the newcomer order.
                    var step6 = guide.transform.Find("Step6");
                    game.Until(() => step6.GetChild(0).Find("BG/Name") != null);
                    Assert.Equal(new[] { "新手订单:小麦", "1/1" }, new[] { "BG/Name", "BG/Slider/Progress" }.Select(path => Game.Text(step6.GetChild(0), path)));
                }
                // From the third step on, a plot refresh is forced before tapping so the step must
                // survive a repeated plot 1 state.
                if (i >= 2)
                {
                    // A refresh of the plots repeats plot 1's state while the step waits: it still takes one tap.
                    int received = game.Log.Count(line => line.Contains("Received: farmland_getFarmlandList"));
                    // Losing and regaining focus makes the client fetch the farmland list again;
                    // the wait compares received-reply counts from before and after.
                    PlayerLoop.SendApplicationFocus(false);
                    PlayerLoop.SendApplicationFocus(true);
                    game.Until(() => game.Log.Count(line => line.Contains("Received: farmland_getFarmlandList")) > received);
                    Assert.True(guide.transform.Find(steps[i]).gameObject.activeInHierarchy);
                }
                game.Click(guide, steps[i]);
                game.Until(() => game.Player.GuideStep == saved[i]);
                Assert.Equal(i + 1, LoginTests.Sent(game, "user_modifyNoviceStep"));
            }
            // One frame lets the panel be destroyed; guide == null then uses Unity's equality,
            // which is true for a destroyed object.
            game.Frames(1);
            Assert.True(guide == null);
            Assert.Empty(game.Notices());
            // The guide's harvest leaves the player holding exactly one of item 1.
            Assert.Equal(1, game.Player.Count(1));

            // After a relaunch the saved step keeps the guide from opening again.
            game.Launch();
            game.Until(() => LoginTests.InHall(game));
            game.Frames(1);
            Assert.Null(game.Panel<GuidePanelView>());
        }
    }

    [Fact]
    public void ACropLeftToRipenDuringTheGuideIsHarvestedOnce()
    {
        using (var game = new Game())
        {
            game.SignUp(0);
            game.EnterHall();
            var guide = game.Panel<GuidePanelView>();
            game.Click(guide, "Step1/Button");
            game.Click(guide, "Step2/ProduceBtn(Clone)");
            game.Until(() => game.Find(guide, "Step3").gameObject.activeSelf);
            // Shifting server time by 70 seconds and running 70 frames lets the crop planted in
            // step two ripen while step three waits.
            Game.Server.TimeShift = System.TimeSpan.FromSeconds(70);
            game.Frames(70);
            game.Until(() => game.Find(guide, "Step4").gameObject.activeSelf);
            game.Click(guide, "Step4/Button");
            game.Until(() => game.Player.Count(1) == 1);
            game.Frames(2);
            // Tapping step four after ripening sends a single harvest request, and the step saves
            // stand at three by then.
            Assert.Equal(1, LoginTests.Sent(game, "farmland_harvest"));
            Assert.Equal(3, LoginTests.Sent(game, "user_modifyNoviceStep"));
            Assert.Empty(game.Notices());
        }
    }

    [Fact]
    public void AGuideLeftForAPlotThatDoesNotFitOpensAgainAtTheNextLogin()
    {
        using (var game = new Game())
        {
            // Setting plot 0's End to the server's current time leaves a ready plot, and with it
            // the guide does not open on the first entry.
            game.SignUp(0).Plots[0].End = Game.Server.Now;
            game.EnterHall();
            game.Frames(1);
            Assert.Null(game.Panel<GuidePanelView>());
            // Harvesting plot 1 by hand gives the item the guide would have given, before logging
            // out and back in.
            game.Click(game.Panel<TinyFarmHallView>(), "FarmList/Farmland1/ClickBtn");
            game.Until(() => game.Player.Count(1) == 1);
            game.Click(game.Panel<TinyFarmBtnView>(), "IconBtn");
            game.Click(game.Panel<UserInfoPanelView>(), "QuitLogin");
            game.EnterHall();
            // On the second entry the guide opens again at Step1; ?. keeps the wait false until
            // the panel exists.
            game.Until(() => game.Panel<GuidePanelView>()?.Step1.gameObject.activeSelf == true);
        }
    }

    [Fact]
    public void TheMusicToggleIsKeptAcrossARelaunch()
    {
        using (var game = new Game())
        {
            game.EnterHall();
            Assert.True(Source(game, "BGM").isPlaying);
            // One tap on AudioToggle stops the background music at once.
            game.Click(game.Panel<TinyFarmBtnView>(), "AudioToggle");
            Assert.False(Source(game, "BGM").isPlaying);

            // After a relaunch the music stays off and the toggle shows the off sprite, so the
            // choice was stored; a second tap plays it again.
            game.Launch();
            game.Until(() => LoginTests.InHall(game));
            game.Frames(1);
            Assert.False(Source(game, "BGM").isPlaying);
            Assert.Equal("TinyFarm/Sprite/Audio_Off", game.Find(game.Panel<TinyFarmBtnView>(), "AudioToggle").GetComponent<Image>().sprite.name);
            game.Click(game.Panel<TinyFarmBtnView>(), "AudioToggle");
            Assert.True(Source(game, "BGM").isPlaying);
        }
    }
}
