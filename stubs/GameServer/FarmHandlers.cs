// Stands in for the game server's account, system, player, plot, backpack and truck/chest services.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Farm;
using LitJson;
using TinyFarm;

namespace GameServer
{
    public partial class FarmServer
    {
        // Game options as in Resources/Config/metadata (ids of TFGameOption): the server works with these values and
        // sends them with system_getGpvGameOptions, 4001/4002 switching the cash features and the crop sale on.
        public const int SingleSpeedUpTime = 600, GlobalSpeedUpTime = 1800, UnlockStealLandCount = 6, UnlockStealOrderCount = 2,
            PetFedValue = 7200, PetMaxDefenceTime = 21600;
        static readonly Dictionary<string, int> Options = new Dictionary<string, int>
        {
            ["2002"] = SingleSpeedUpTime, ["2004"] = GlobalSpeedUpTime, ["4001"] = 1, ["4002"] = 1, ["6404"] = UnlockStealLandCount,
            ["6405"] = UnlockStealOrderCount, ["6501"] = PetFedValue, ["6502"] = PetMaxDefenceTime
        };

        /// <summary>
        /// A plot grows one crop: the plot id is the crop's prop id (props 1-9 of the metadata, names alike).
        /// Seconds to grow, coins to plant and to unlock.
        /// </summary>
        public record Crop(int Id, string Name, int Seconds, int Price, int UnlockPrice);

        public static readonly Crop[] Crops =
        {
            new Crop(1, "小麦", 60, 10, 0), new Crop(2, "玉米", 180, 20, 100), new Crop(3, "胡萝卜", 300, 30, 200),
            new Crop(4, "番茄", 600, 40, 400), new Crop(5, "土豆", 900, 50, 600), new Crop(6, "白菜", 1200, 60, 800),
            new Crop(7, "南瓜", 1800, 80, 1000), new Crop(8, "茄子", 2400, 100, 1500), new Crop(9, "草莓", 3600, 120, 2000)
        };

        static Crop CropOf(int id) => Array.Find(Crops, c => c.Id == id);

        bool StealUnlocked(PlayerState p) =>
            p.OrdersDone >= UnlockStealOrderCount && p.Plots.Count(x => x.Unlocked) >= UnlockStealLandCount;

        object SignInSocial(PlayerState _, JsonData data, List<MessageObj> extra)
        {
            var request = Read<CsAccountSignInSocial>(data);
            bool wechat = request.providerId == "7";
            Require(wechat || request.providerId == "80" || request.providerId == "81", "不支持的登录方式");
            string userId = wechat ? request.code : request.providerUserId;
            Require(!string.IsNullOrEmpty(userId), "缺少登录凭证");
            PlayerState player = Players.Find(o => o.Connections.Exists(c => c.providerId == request.providerId && c.providerUserId == userId));
            if (player == null)
            {
                player = new PlayerState(Players.Count + 1);
                player.Nickname = (wechat ? "微信用户" : "游客") + player.Id;
                // A WeChat user comes with a head image, which this server keeps for it.
                player.ImageUrl = wechat ? Url + "avatar/" + player.Id + ".png" : "";
                player.Connections.Add(new PsSocialUserConnection { providerId = request.providerId, providerUserId = userId, displayName = player.Nickname, imageUrl = player.ImageUrl });
                Players.Add(player);
            }
            return new ScAccountSignInSocial { accessToken = player.Token, userId = player.Id };
        }

        object SignInAccessToken(PlayerState _, JsonData data, List<MessageObj> extra)
        {
            string token = Read<CsAccountSignInAccessToken>(data).accessToken;
            PlayerState player = string.IsNullOrEmpty(token) ? null : Players.Find(o => o.Token == token);
            // A dictionary: from ScAccountSignInAccessToken LitJson would also write the constant ResultSuccess,
            // which the client then fails to read back.
            return new Dictionary<string, object>
            {
                ["resultCode"] = player == null ? 1 : ScAccountSignInAccessToken.ResultSuccess, ["accessToken"] = player?.Token, ["userId"] = player?.Id ?? 0
            };
        }

        // A blank 1x1 picture: the stand-in keeps no art, only each player's avatar address.
        static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

        /// <summary>GET of a player's image URL: the avatar picture, or 404 for an address no player has.</summary>
        void Avatar(HttpListenerContext context)
        {
            bool found;
            lock (Players) found = Players.Exists(p => p.ImageUrl == context.Request.Url.AbsoluteUri);
            context.Response.StatusCode = found ? 200 : 404;
            if (found)
            {
                context.Response.ContentType = "image/png";
                context.Response.OutputStream.Write(BlankPng, 0, BlankPng.Length);
            }
            context.Response.Close();
        }

        object ConnectSocial(PlayerState p, JsonData data, List<MessageObj> extra)
        {
            var request = Read<CsAccountConnectSocial>(data);
            PlayerState owner = Players.Find(o => o.Connections.Exists(c => c.providerId == request.providerId && c.providerUserId == request.providerUserId));
            if (owner == null)
            {
                p.Connections.Add(new PsSocialUserConnection { providerId = request.providerId, providerUserId = request.providerUserId, displayName = request.nickname, imageUrl = request.imageUrl });
            }
            return new ScAccountConnectSocial { resultCode = owner == null || owner == p ? 0 : 1 };
        }

        object KeepAlive(PlayerState _, JsonData data, List<MessageObj> extra) => new ScSystemKeepAlive
        {
            clientTimeMillis = Read<CsSystemKeepAlive>(data).clientTimeMillis, serverTime = new DateTimeOffset(Now).ToUnixTimeMilliseconds().ToString()
        };

        object ClientReport(PlayerState p, JsonData data, List<MessageObj> extra)
        {
            var r = Read<CsSystemClientReport>(data);
            p?.Reports.Add(r);
            Console.WriteLine("[GameServer] client report {0}: {1}", r.key, r.value);
            return new ScSystemClientReport { key = r.key, value = r.value, value2 = r.value2, value3 = r.value3, value4 = r.value4, value5 = r.value5 };
        }

        /// <summary>The player's data goes out before user_enterGame, which ends the client's loading.</summary>
        object EnterGame(PlayerState p, JsonData data, List<MessageObj> extra)
        {
            Add(extra, FarmMessageType.user_getUserInfo, UserInfo(p));
            Add(extra, FarmMessageType.farmland_getFarmlandList, new ScFarmlandGetList { farmlandList = Farmlands(p) });
            Add(extra, FarmMessageType.farmland_getSpeedUp, SpeedUpInfo(p));
            Add(extra, FarmMessageType.carBox_GetInfo, new ScGetCarBoxInfo { carBoxInfo = CarBox(p) });
            return new ScUserEnterGame();
        }

        static ScUserGetUserInfo UserInfo(PlayerState p) => new ScUserGetUserInfo
        {
            userInfo = new PsUserInfo { id = p.Id, nickname = p.Nickname, imageUrl = p.ImageUrl, coin = p.Coin, energy = p.Energy, noviceStep = p.GuideStep }
        };

        object SetGuideStep(PlayerState p, JsonData data, List<MessageObj> extra)
        {
            p.GuideStep = Read<CsGuideSetStep>(data).noviceStep;
            return new ScGuideSetStep { noviceStep = p.GuideStep };
        }

        // Plots are bought in order: the first locked plot is offered (LOCKED), the ones after it stay hidden (NONE).
        static FarmlandState State(PlayerState p, Plot plot, DateTime now)
        {
            if (!plot.Unlocked)
            {
                return plot == p.Plots.Find(x => !x.Unlocked) ? FarmlandState.LOCKED : FarmlandState.NONE;
            }
            if (plot.End == null)
            {
                return FarmlandState.IDLE;
            }
            if (plot.SickAt != null)
            {
                return now >= plot.SickAt ? FarmlandState.TROUBLED : FarmlandState.WEAK_WORKING;
            }
            return now < plot.End ? FarmlandState.HEALTHY_WORKING : FarmlandState.WORK_DONE;
        }

        PsFarmland Farmland(PlayerState p, Plot plot)
        {
            DateTime now = Now;
            Crop crop = CropOf(plot.Id);
            FarmlandState state = State(p, plot, now);
            var farmland = new PsFarmland
            {
                farmlandDefId = plot.Id, stateCode = (int)state, plantPriceCoin = crop.Price, workDuration = crop.Seconds, unlockPriceCoin = crop.UnlockPrice
            };
            if (state == FarmlandState.HEALTHY_WORKING || state == FarmlandState.WEAK_WORKING)
            {
                farmland.countDown = Seconds(plot.End.Value - now);
                farmland.stateCountDown = Seconds((plot.SickAt ?? plot.End).Value - now);
            }
            else if (state == FarmlandState.TROUBLED)
            {
                farmland.countDown = Seconds(plot.End.Value - plot.SickAt.Value);
            }
            return farmland;
        }

        List<PsFarmland> Farmlands(PlayerState p) => p.Plots.ConvertAll(plot => Farmland(p, plot));

        static Plot PlotOf(PlayerState p, int id)
        {
            Plot plot = p.Plots.Find(x => x.Id == id);
            Require(plot != null, "没有这块土地");
            return plot;
        }

        static ScFarmlandGetSpeedUp SpeedUpInfo(PlayerState p) => new ScFarmlandGetSpeedUp
        {
            speedUpInfo = new PsFarmlandGetSpeedUp { remainingSingleTimes = p.SingleSpeedUps, remainingAllTimes = p.AllSpeedUps }
        };

        object Unlock(PlayerState p, JsonData data, List<MessageObj> extra)
        {
            Plot plot = PlotOf(p, Read<CsFarmlandUnlock>(data).farmlandDefId);
            Require(State(p, plot, Now) == FarmlandState.LOCKED, "这块土地还不能解锁");
            Pay(p, PropId.Coin, CropOf(plot.Id).UnlockPrice);
            plot.Unlocked = true;
            Notify(p, extra);
            return new ScFarmlandUnlock { farmland = Farmland(p, plot) };
        }

        /// <summary>Plants for coins (2001) or after a rewarded ad (3001); every fourth crop planted falls sick halfway.</summary>
        object Plant(PlayerState p, JsonData data, List<MessageObj> extra)
        {
            var request = Read<CsFarmlandPlant>(data);
            Plot plot = PlotOf(p, request.farmlandDefId);
            Require(State(p, plot, Now) == FarmlandState.IDLE, "这块土地不能种植");
            Require(request.priceType == PropId.Coin || request.priceType == PropId.RewardVideoAd, "不支持的支付方式");
            Crop crop = CropOf(plot.Id);
            if (request.priceType == PropId.Coin)
            {
                Pay(p, PropId.Coin, crop.Price);
                Notify(p, extra);
            }
            DateTime now = Now;
            plot.End = now.AddSeconds(crop.Seconds);
            plot.SickAt = ++p.Planted % 4 == 0 ? now.AddSeconds(crop.Seconds / 2.0) : null;
            p.Today["plant"] = p.Done("plant") + 1;
            return new ScFarmlandPlant { farmland = Farmland(p, plot) };
        }

        /// <summary>A ripe crop goes to the backpack and pays twice its planting price.</summary>
        object Harvest(PlayerState p, JsonData data, List<MessageObj> extra)
        {
            Plot plot = PlotOf(p, Read<CsFarmlandHarvest>(data).farmlandDefId);
            Require(State(p, plot, Now) == FarmlandState.WORK_DONE, "作物还没有成熟");
            plot.End = null;
            Give(p, plot.Id, 1);
            p.Coin += CropOf(plot.Id).Price * 2;
            p.Today["harvest"] = p.Done("harvest") + 1;
            Notify(p, extra);
            return new ScFarmlandHarvest { farmland = Farmland(p, plot) };
        }

        /// <summary>Treats a sick crop (after a rewarded ad): it grows on for the time it had left.</summary>
        object Repair(PlayerState p, JsonData data, List<MessageObj> extra)
        {
            Plot plot = PlotOf(p, Read<CsFarmlandRepair>(data).farmlandDefId);
            Require(State(p, plot, Now) == FarmlandState.TROUBLED, "作物没有生病");
            plot.End = Now + (plot.End.Value - plot.SickAt.Value);
            plot.SickAt = null;
            return new ScFarmlandRepair { farmland = Farmland(p, plot) };
        }

        bool Growing(PlayerState p, Plot plot) => State(p, plot, Now) is FarmlandState.HEALTHY_WORKING or FarmlandState.WEAK_WORKING;

        /// <summary>Brings the harvest closer; a crop that ripens before its sickness is due no longer falls sick.</summary>
        void Shorten(Plot plot, int seconds)
        {
            DateTime end = plot.End.Value.AddSeconds(-seconds);
            plot.End = end > Now ? end : Now;
            if (plot.SickAt >= plot.End)
            {
                plot.SickAt = null;
            }
        }

        /// <summary>Speeds up one plot for one energy (2002) or, after a rewarded ad (3001), for one of today's speed-ups.</summary>
        object SpeedUp(PlayerState p, JsonData data, List<MessageObj> extra)
        {
            var request = Read<CsFarmlandSpeedUp>(data);
            Plot plot = PlotOf(p, request.farmlandDefId);
            Require(Growing(p, plot), "作物不在生长中");
            Require(request.priceType == PropId.Energy || request.priceType == PropId.RewardVideoAd, "不支持的支付方式");
            if (request.priceType == PropId.Energy)
            {
                Pay(p, PropId.Energy, 1);
                Notify(p, extra);
            }
            else
            {
                Require(p.SingleSpeedUps > 0, "单体加速可用次数不足");
                p.SingleSpeedUps--;
            }
            Shorten(plot, SingleSpeedUpTime);
            Add(extra, FarmMessageType.farmland_getSpeedUp, SpeedUpInfo(p));
            return new ScFarmlandSpeedUp { farmland = Farmland(p, plot) };
        }

        /// <summary>Speeds up every growing plot (after a rewarded ad); each use counts towards today's check-in.</summary>
        object SpeedUpAll(PlayerState p, JsonData data, List<MessageObj> extra)
        {
            List<Plot> growing = p.Plots.FindAll(plot => Growing(p, plot));
            Require(growing.Count > 0, "没有正在生长的作物");
            Require(p.AllSpeedUps > 0, "全体加速可用次数不足");
            p.AllSpeedUps--;
            growing.ForEach(plot => Shorten(plot, GlobalSpeedUpTime));
            if (++p.CheckInToday == CheckInGoal)
            {
                p.CheckInDays++;
            }
            Add(extra, FarmMessageType.farmland_getSpeedUp, SpeedUpInfo(p));
            return new ScFarmlandSpeedUpAll { farmlandList = growing.ConvertAll(plot => Farmland(p, plot)) };
        }

        static PsCarBoxInfo CarBox(PlayerState p) => new PsCarBoxInfo { carRemainingTimes = p.Cars, boxRemainingTimes = p.Boxes };

        /// <summary>The supply truck brings one energy, up to five times a day.</summary>
        object ReceiveCar(PlayerState p, JsonData data, List<MessageObj> extra)
        {
            Require(p.Cars > 0, "今天的物资车已经领完了");
            p.Cars--;
            Give(p, PropId.Energy, 1);
            Notify(p, extra);
            return new ScRecieveCarReward { carBoxInfo = CarBox(p), rewardProp = new PsGenericProp { id = PropId.Energy, number = 1 } };
        }

        /// <summary>The chest holds 50 coins, up to five times a day.</summary>
        object ReceiveBox(PlayerState p, JsonData data, List<MessageObj> extra)
        {
            Require(p.Boxes > 0, "今天的宝箱已经领完了");
            p.Boxes--;
            Give(p, PropId.Coin, 50);
            Notify(p, extra);
            return new ScRecieveBoxReward { carBoxInfo = CarBox(p), rewardProp = new PsGenericProp { id = PropId.Coin, number = 50 } };
        }
    }
}
