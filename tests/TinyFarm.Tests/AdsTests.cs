using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

// Ads and analytics (issues 5, 15 and 18). Off a phone the TopOn manager never reaches the SDK: a rewarded video is
// granted at once, and the native ad is only placed and closed on its side. On Android it runs through the SDK stand-in.
public class AdsTests
{
    [Fact]
    public void EachGrantedVideoReachesTheAnalyticsAndTheFifthRegistersWithReYunOnce()
    {
        // With no global speed-up left, each video's reward ends in the notice and the panel stays open.
        using (var game = Game.InHall(p => { p.Day = Game.Server.Now.Date; p.AllSpeedUps = 0; }))
        {
            game.Click(game.Panel<TinyFarmHallView>(), "DaoCaoRen");
            var panel = game.Panel<GlobalSpeedUPInfoPanelView>();
            var storage = new SdkLocalStorage();
            for (int views = 1; views <= 6; views++)
            {
                game.Click(panel, "GetRewardBtn");
                Assert.Equal(views, storage.reYunRewardedAds);
                Assert.Equal(views < 5 ? 0 : 1, storage.reYunRegisterState);
            }
            Assert.Equal(6, game.Notices().Count(n => n == R.strings.hall_noGlobalSpeedUpCount));
            Assert.Equal(6, game.Log.Count(l => l.Contains("[TopOnAd] OnAdReward 0 RewardedVideo")));
            Assert.Single(game.Log, l => l.Contains("[ReYun] Register rewardAds:5, report:True"));
        }
    }

    [Fact]
    public void AnInfoPanelShowsTheNativeAdAndClosesIt()
    {
        using (var game = new Game())
        {
            game.EnterHall();
            game.Click(game.Panel<TinyFarmHallView>(), "DaoCaoRen");
            Assert.True(game.Logged("[TopOnAd.Native] ShowNativeAd"));
            Assert.False(game.Logged("源生关闭"));
            game.Click(game.Panel<GlobalSpeedUPInfoPanelView>(), "QuitBtn");
            Assert.True(game.Logged("源生关闭"));
        }
    }

    [Fact]
    public void OnAPhoneAVideoPlaysRewardsTheJobAndReachesTheServerThenTheCooldownAndTheReloadGiveNotices()
    {
        using (var game = Game.InHall(null, "Android"))
        {
            game.Until(() => game.Logged("[TopOnAd.RVListener] onRewardedVideoAdLoaded"));
            game.Click(game.Panel<TinyFarmHallView>(), "DaoCaoRen");
            game.Click(game.Panel<GlobalSpeedUPInfoPanelView>(), "GetRewardBtn");
            game.Until(() => game.Logged("[TopOnAd.RVListener] onRewardedVideoAdPlayStart"));
            Assert.False(ProfileTests.Source(game, "BGM").isPlaying);
            game.Until(() => game.Logged("OnAdReward 0 RewardedVideo"));
            var steps = new[] { "onReward--", "onRewardedVideoAdPlayEnd", "onRewardedVideoAdPlayClosed------isReward:True", "OnAdReward 0 RewardedVideo", "msgtype=farmland_speedUpAll" }
                .Select(step => game.Log.FindIndex(line => line.Contains(step))).ToList();
            Assert.DoesNotContain(-1, steps);
            Assert.Equal(steps.OrderBy(i => i), steps);
            Assert.Null(game.Panel<GlobalSpeedUPInfoPanelView>());
            Assert.True(ProfileTests.Source(game, "BGM").isPlaying);

            // Inside the 5 s cooldown, then after it while the next video is still loading.
            game.Click(game.Panel<TinyFarmHallView>(), "DaoCaoRen");
            var panel = game.Panel<GlobalSpeedUPInfoPanelView>();
            game.Click(panel, "GetRewardBtn");
            Assert.Contains(string.Format(R.strings.ad_cdNotReady, 4), game.Notices());
            game.Frames(5);
            var toMainGame = new System.Collections.Generic.List<bool>();
            ((ToponAdManager) StrangeIocUtils.GetInstance<Farm.Ads.AdsServiceLike>()).OnVideoStartShowToMainGame += toMainGame.Add;
            game.Click(panel, "GetRewardBtn");
            Assert.Contains(R.strings.ad_loadNotReady, game.Notices());
            // The main game hears that nothing plays: the start is followed by its end.
            Assert.Equal(new[] { false, true }, toMainGame);
            Assert.Single(game.Log, line => line.Contains("rewarded video b00000000000001: playing"));

            game.Until(() => game.Player.Reports.Count == 1);
            Assert.Equal("AdsShownCallbackInfo", game.Player.Reports[0].key);
            Assert.Contains("\"adunit_id\":\"b00000000000001\"", game.Player.Reports[0].value);
        }
    }

    [Fact]
    public void OnAPhoneAShortAbsenceRefreshesThePlotsALongOneShowsAnInterstitialWhoseCloseRefreshesThem()
    {
        using (var game = Game.InHall(null, "Android"))
        {
            int Refreshes() => game.Log.Count(l => l.Contains("msgtype=farmland_getFarmlandList"));
            int before = Refreshes();
            PlayerLoop.SendApplicationFocus(false);
            PlayerLoop.SendApplicationFocus(true);
            game.Until(() => Refreshes() > before);

            // The script measures the absence in Unix seconds: the player is away for more than 15 of them.
            PlayerLoop.SendApplicationFocus(false);
            int lost = StringUtils.GetTimeStamp();
            while (StringUtils.GetTimeStamp() - lost <= 15) Thread.Sleep(100);
            PlayerLoop.SendApplicationFocus(true);
            game.Until(() => game.Logged("[TopOnAd.IAListener]  onInterstitialAdClose"));
            int closed = game.Log.FindIndex(line => line.Contains("[TopOnAd.IAListener]  onInterstitialAdClose"));
            game.Until(() => game.Log.Skip(closed).Any(line => line.Contains("msgtype=farmland_getFarmlandList")));
            Assert.Single(game.Log, line => line.Contains("interstitial b00000000000002: playing"));
            Assert.True(game.Logged("[TopOnAd] OnAdReward 0 InterstitialAd"));
        }
    }

    [Fact]
    public void StartUpReportsToTheAnalyticsTheSettingsTurnOn()
    {
        using (var game = new Game())
        {
            // Thinking reports to the app its component in Main.prefab was given from the settings.
            game.Until(() => game.Logged("[ThinkingAnalytics] local-thinking-app-id: track APP_Open"));
            Assert.True(game.Logged("[ThinkingAnalytics] local-thinking-app-id: login"));
            Assert.True(game.Logged("[TalkingData] session started, channel local"));
            Assert.True(game.Logged("[TalkingData] login"));
            // Play800 and Tip sign their reports and send them to their own hosts (out of reach here).
            Assert.True(game.Logged("send play800 request:http://data.play800.cn/sdklog/activate_log?"));
            Assert.True(game.Logged("send play800 request:http://data.play800.cn/sdklog/login_log?"));
            Assert.True(game.Logged("[Tip] request: https://mapi.tiplog.example/api/v1/third/device ---- &info="));
        }
        // On an iPhone the ReYun SDK, reached through its Android classes, is left alone.
        using (var game = new Game(platform: "IPhonePlayer"))
        {
            game.EnterHall();
            Assert.True(game.Logged("[TalkingData] login"));
            Assert.False(game.Logged("com.reyun"));
        }
    }
}
