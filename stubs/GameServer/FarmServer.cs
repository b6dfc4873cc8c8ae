// Stands in for the game's server: speaks GameHttpService's JSON-over-HTTP protocol on 127.0.0.1 and keeps
// every player's state in memory. Run it as a program (port from the first argument) or start it in-process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using LitJson;
using TinyFarm;

namespace GameServer
{
    public partial class FarmServer
    {
        // Returns the reply's data; messages added to extra go out before it.
        delegate object Handler(PlayerState p, JsonData data, List<MessageObj> extra);

        /// <summary>A refused request: answered with system_error instead of its reply.</summary>
        class Refused : Exception
        {
            public readonly string Code;
            public Refused(string message, string code = "1") : base(message) { Code = code; }
        }

        public static void Main(string[] args)
        {
            var server = new FarmServer(args.Length > 0 ? int.Parse(args[0]) : 18080);
            server.Start();
            Console.WriteLine("[GameServer] listening on {0}", server.Url);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>Every player, in sign-up order. Lock it while changing a player from outside.</summary>
        public readonly List<PlayerState> Players = new List<PlayerState>();

        /// <summary>Added to the wall clock, so a test can move server time forward.</summary>
        public TimeSpan TimeShift;

        public DateTime Now => DateTime.Now + TimeShift;

        public readonly string Url;
        readonly HttpListener _listener = new HttpListener();
        readonly Dictionary<string, Handler> _handlers;
        // Requests served before sign-in, without a token.
        readonly HashSet<string> _open = new HashSet<string>
        {
            FarmMessageType.account_signInSocial, FarmMessageType.account_signInAccessToken, FarmMessageType.system_keepAlive,
            FarmMessageType.system_getGpvGameOptions, FarmMessageType.system_clientReport
        };

        public FarmServer(int port = 18080)
        {
            Url = string.Format("http://127.0.0.1:{0}/", port);
            _listener.Prefixes.Add(Url);
            _handlers = new Dictionary<string, Handler>
            {
                [FarmMessageType.account_signInSocial] = SignInSocial,
                [FarmMessageType.account_signInAccessToken] = SignInAccessToken,
                [FarmMessageType.account_connectSocial] = ConnectSocial,
                [FarmMessageType.account_getSocialConnections] = (p, d, r) => new ScAccountGetSocialConnections { connections = p.Connections.ToArray() },
                [FarmMessageType.system_keepAlive] = KeepAlive,
                [FarmMessageType.system_getGpvGameOptions] = (p, d, r) => new ScSystemGetGpvGameOptions
                {
                    items = Options.Select(o => new PsGpvGameOption { optionId = o.Key, value1 = o.Value.ToString(), value2 = "" }).ToArray()
                },
                [FarmMessageType.system_clientReport] = ClientReport,
                [FarmMessageType.system_getGfuncInfo] = (p, d, r) => new ScGetGfuncInfo { gfuncInfo = new PsGfuncInfo { stealingState = StealUnlocked(p) ? 1 : 0 } },
                [FarmMessageType.user_enterGame] = EnterGame,
                [FarmMessageType.user_getUserInfo] = (p, d, r) => UserInfo(p),
                [FarmMessageType.guide_setGuideStep] = SetGuideStep,
                [FarmMessageType.farmland_getFarmlandList] = (p, d, r) => new ScFarmlandGetList { farmlandList = Farmlands(p) },
                [FarmMessageType.farmland_unlock] = Unlock,
                [FarmMessageType.farmland_plant] = Plant,
                [FarmMessageType.farmland_harvest] = Harvest,
                [FarmMessageType.farmland_govern] = Repair,
                [FarmMessageType.farmland_speedUp] = SpeedUp,
                [FarmMessageType.farmland_speedUpAll] = SpeedUpAll,
                [FarmMessageType.farmland_getSpeedUp] = (p, d, r) => SpeedUpInfo(p),
                // An empty backpack goes out with no list, as PbBackpack allows.
                [FarmMessageType.wareHouse_getBag] = (p, d, r) => new ScBackpackGetItemList
                {
                    items = p.Backpack.Values.Any(n => n > 0) ? p.Backpack.Where(i => i.Value > 0).Select(i => new PsBackpackItem { propDefId = i.Key, number = i.Value }).ToList() : null
                },
                [FarmMessageType.carBox_GetInfo] = (p, d, r) => new ScGetCarBoxInfo { carBoxInfo = CarBox(p) },
                [FarmMessageType.carBox_receiveCarReward] = ReceiveCar,
                [FarmMessageType.carBox_receiveBoxReward] = ReceiveBox,
                [FarmMessageType.dailyQuest_getProgress] = GetQuests,
                [FarmMessageType.dailyQuest_takeReward] = TakeQuestReward,
                [FarmMessageType.dailyQuest_updateProgress] = AddQuestProgress,
                [FarmMessageType.orderForm_getOrder] = (p, d, r) => new ScMarketGetItemList { marketItemList = Orders.ConvertAll(o => MarketItem(p, o)) },
                [FarmMessageType.orderForm_takeOrderReward] = SellOrder,
                [FarmMessageType.orderForm_getRecord] = (p, d, r) => new ScMarketGetExchangeRecordList { recordList = p.Records },
                [FarmMessageType.checkin_getProgress] = (p, d, r) => new ScCheckInGetCheckInInfo { checkInInfo = CheckInInfo(p) },
                [FarmMessageType.checkin_getReward] = TakeCheckInReward,
                [FarmMessageType.lottery_getRewardList] = (p, d, r) => new ScGetLotteryInfo { lotteryInfo = LotteryInfo(p) },
                [FarmMessageType.lottery_playLottery] = Draw,
                [FarmMessageType.lottery_exchangeItem] = ExchangeFragments,
                [FarmMessageType.steal_getStealList] = GetStealList,
                [FarmMessageType.steal_freshTargetList] = RefreshTargets,
                [FarmMessageType.steal_addTicket] = AddTicket,
                [FarmMessageType.steal_getStealResult] = Attack,
                [FarmMessageType.steal_checkHeartBeat] = HeartBeat,
                [FarmMessageType.pet_getPetInfo] = (p, d, r) => new ScGetPetHouse { petHouse = PetHouse(p) },
                [FarmMessageType.pet_buyPet] = BuyPet,
                [FarmMessageType.pet_feedPetFood] = FeedPet,
            };
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Listen) { IsBackground = true, Name = "GameServer" }.Start();
        }

        public void Stop()
        {
            _listener.Stop();
        }

        void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }
                Serve(context);
            }
        }

        void Serve(HttpListenerContext context)
        {
            if (context.Request.HttpMethod == "GET")
            {
                Avatar(context);
                return;
            }
            var reply = new List<MessageObj>();
            string token = context.Request.QueryString["accessToken"];
            try
            {
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                lock (Players)
                {
                    foreach (JsonData message in JsonMapper.ToObject(body))
                    {
                        reply.AddRange(Handle(token, (string)message["type"], message["data"]));
                    }
                }
            }
            catch (Exception e)
            {
                reply.Add(Error("400", "请求格式错误: " + e.Message, ""));
            }
            byte[] bytes = Encoding.UTF8.GetBytes(JsonMapper.ToJson(reply));
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        List<MessageObj> Handle(string token, string type, JsonData data)
        {
            var reply = new List<MessageObj>();
            try
            {
                if (!_handlers.TryGetValue(type, out var handler))
                {
                    throw new Refused("不支持的请求: " + type, "404");
                }
                PlayerState player = string.IsNullOrEmpty(token) ? null : Players.Find(p => p.Token == token);
                if (player == null && !_open.Contains(type))
                {
                    throw new Refused("未登录", "401");
                }
                player?.Roll(Now);
                Add(reply, type, handler(player, data, reply));
            }
            catch (Refused refused)
            {
                reply.Clear();
                reply.Add(Error(refused.Code, refused.Message, type));
            }
            return reply;
        }

        static MessageObj Error(string code, string message, string type) =>
            new MessageObj { type = FarmMessageType.system_error, data = new ScSystemError { code = code, message = message, rawMessage = type } };

        static void Add(List<MessageObj> reply, string type, object data) => reply.Add(new MessageObj { type = type, data = data });

        static T Read<T>(JsonData data) => JsonMapper.ToObject<T>(data.ToJson());

        static void Require(bool condition, string message)
        {
            if (!condition)
            {
                throw new Refused(message);
            }
        }

        /// <summary>Pays a price in coins or energy, or refuses when the player has too little.</summary>
        static void Pay(PlayerState p, int propId, int amount)
        {
            if (propId == PropId.Coin)
            {
                Require(p.Coin >= amount, "金币不足");
                p.Coin -= amount;
            }
            else
            {
                Require(p.Energy >= amount, "营养液不足");
                p.Energy -= amount;
            }
        }

        /// <summary>Gives a prop: coins and energy to the player, fragments to the lottery bag, the rest to the backpack.</summary>
        static void Give(PlayerState p, int propId, int number)
        {
            if (propId == PropId.Coin)
            {
                p.Coin += number;
            }
            else if (propId == PropId.Energy)
            {
                p.Energy += number;
            }
            else if (Bag.Exists(b => b.PropId == propId))
            {
                if (!p.Exchanged.Contains(propId))
                {
                    p.Fragments[propId] = Math.Min(Bag.Find(b => b.PropId == propId).Total, Fragments(p, propId) + number);
                }
            }
            else
            {
                p.Backpack[propId] = p.Count(propId) + number;
            }
        }

        /// <summary>The push the client listens for after a change of coins or energy.</summary>
        static void Notify(PlayerState p, List<MessageObj> reply) =>
            Add(reply, FarmMessageType.user_notifyPropertyUpdated, new ScUserNotifyPropertyUpdated
            {
                properties = new List<PsUserNotifyPropertyItem>
                {
                    new PsUserNotifyPropertyItem { propDefId = PropId.Coin, value = p.Coin },
                    new PsUserNotifyPropertyItem { propDefId = PropId.Energy, value = p.Energy }
                }
            });

        static int Seconds(TimeSpan span) => Math.Max(0, (int)Math.Ceiling(span.TotalSeconds));
    }
}
