using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

// Ads and analytics (issues 5 and 15). Off a phone, which this is, the TopOn manager never reaches the SDK: a rewarded
// video or an interstitial is granted at once, and the native ad is only placed and closed on its side.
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
    public void AShortAbsenceRefreshesThePlotsALongOneShowsAnInterstitial()
    {
        using (var game = new Game())
        {
            game.EnterHall();
            int refreshes = game.Log.Count(l => l.Contains("msgtype=farmland_getFarmlandList"));
            PlayerLoop.SendApplicationFocus(false);
            PlayerLoop.SendApplicationFocus(true);
            game.Until(() => game.Log.Count(l => l.Contains("msgtype=farmland_getFarmlandList")) > refreshes);
            Assert.False(game.Logged("OnAdReward 0 InterstitialAd"));

            // The script measures the absence in Unix seconds: the player is away for more than 15 of them.
            PlayerLoop.SendApplicationFocus(false);
            int lost = StringUtils.GetTimeStamp();
            while (StringUtils.GetTimeStamp() - lost <= 15) Thread.Sleep(100);
            PlayerLoop.SendApplicationFocus(true);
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
    }
}
