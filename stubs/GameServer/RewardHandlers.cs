// Stands in for the game server's daily quest, order (market), check-in and lottery services.
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using TinyFarm;

namespace GameServer
{
    public partial class FarmServer
    {
        /// <summary>
        /// Type 1 lists daily quests, 2 the booster (fertilizer) quests. Progress is today's count of Counter;
        /// funcType 1 quests are done by watching rewarded ads (dailyQuest_addProgress).
        /// </summary>
        public record Quest(int Id, int Type, string Title, string Text, int FuncType, string Counter, int Target, int PropId, int Number);

        public const int BoosterQuestType = 2, AdQuestFunc = 1;

        public static readonly Quest[] Quests =
        {
            new Quest(1, 1, "种植作物", "种植3次作物", 0, "plant", 3, PropId.Coin, 50),
            new Quest(2, 1, "收获作物", "收获3次作物", 0, "harvest", 3, PropId.Coin, 50),
            new Quest(3, 1, "观看视频", "观看2次视频", AdQuestFunc, "ad3", 2, PropId.Coin, 100),
            new Quest(4, 1, "幸运抽奖", "抽奖1次", 0, "draw", 1, PropId.Coin, 30),
            new Quest(11, BoosterQuestType, "营养液x1", "观看视频领取", AdQuestFunc, "ad11", 1, PropId.Energy, 1),
            new Quest(12, BoosterQuestType, "营养液x2", "观看视频领取", AdQuestFunc, "ad12", 1, PropId.Energy, 2),
            new Quest(13, BoosterQuestType, "营养液x3", "观看视频领取", AdQuestFunc, "ad13", 1, PropId.Energy, 3)
        };

        /// <summary>An order buys Target crops for Cash yuan; Label is the tag (1 newcomer … 5 daily welfare).</summary>
        public record Order(int Id, string Title, int Crop, int Target, float Cash, int Label, int NoAudit, string Require, bool Daily);

        public const int CheckInDaysForCash = 15;

        /// <summary>The newcomer order is the last wheat order: the one the novice guide points at after its first harvest.</summary>
        public static readonly List<Order> Orders = new List<Order>
        {
            new Order(102, "初级订单:", 1, 5, 0.5f, 2, 1, "", false),
            new Order(103, "中级订单:", 2, 5, 1f, 3, 1, "", false),
            new Order(104, "高级订单:", 3, 10, 10f, 4, 0, "需要打卡15天可提现", false),
            new Order(105, "每日福利:", 1, 3, 0.1f, 5, 1, "", true),
            new Order(101, "新手订单:", 1, 1, 0.3f, 1, 1, "", false)
        };

        /// <summary>A check-in day is a day with CheckInGoal farm-wide speed-ups; rewards wait for a number of such days.</summary>
        public record CheckIn(int Day, float Cash, int NoAudit);

        public const int CheckInGoal = 3;

        public static readonly CheckIn[] CheckIns = { new CheckIn(1, 0.3f, 1), new CheckIn(3, 0.5f, 1), new CheckIn(7, 1f, 1), new CheckIn(15, 5f, 0) };

        /// <summary>The wheel's eight slots: two amounts of coins and the exchange fragments (4001-4006), drawn by Weight.</summary>
        public record Slot(int Id, int PropId, int Number, int Weight);

        public static readonly Slot[] Slots =
        {
            new Slot(1, PropId.Coin, 100, 40), new Slot(2, 4001, 1, 20), new Slot(3, PropId.Coin, 500, 10), new Slot(4, 4003, 1, 10),
            new Slot(5, 4002, 1, 5), new Slot(6, 4004, 1, 8), new Slot(7, 4005, 1, 4), new Slot(8, 4006, 1, 3)
        };

        /// <summary>The fragment bag: Total fragments of a kind can be exchanged once.</summary>
        public record BagItem(int PropId, int Total);

        public static readonly List<BagItem> Bag = new List<BagItem>
        {
            new BagItem(4001, 10), new BagItem(4002, 50), new BagItem(4003, 20), new BagItem(4004, 30), new BagItem(4005, 50), new BagItem(4006, 80)
        };

        static PsQuestInfo QuestInfo(PlayerState p, Quest q)
        {
            int progress = Math.Min(p.Done(q.Counter), q.Target);
            return new PsQuestInfo
            {
                questDefId = q.Id, displayProgress = progress, displayTotalProgress = q.Target, title = q.Title, description = q.Text, funcType = q.FuncType,
                stateCode = p.QuestsTaken.Contains(q.Id) ? 3 : progress >= q.Target ? 2 : 1,
                rewardProp = new PsGenericProp { id = q.PropId, number = q.Number }
            };
        }

        static int KindOf(int questType) => questType == BoosterQuestType ? BoosterQuestType : 1;

        static Quest QuestOf(int id, int questType)
        {
            Quest q = Array.Find(Quests, x => x.Id == id && x.Type == KindOf(questType));
            Require(q != null, "任务不存在");
            return q;
        }

        object GetQuests(PlayerState p, JsonData data, List<MessageObj> extra)
        {
            int questType = Read<CsDailyQuestGetList>(data).questType;
            return new ScDailyQuestGetList { questType = questType, questList = Quests.Where(q => q.Type == KindOf(questType)).Select(q => QuestInfo(p, q)).ToList() };
        }

        object TakeQuestReward(PlayerState p, JsonData data, List<MessageObj> extra)
        {
            var request = Read<CsDailyQuestGetReward>(data);
            Quest q = QuestOf(request.questDefId, request.questType);
            Require(!p.QuestsTaken.Contains(q.Id), "奖励已经领取过了");
            Require(p.Done(q.Counter) >= q.Target, "任务还没有完成");
            p.QuestsTaken.Add(q.Id);
            Give(p, q.PropId, q.Number);
            Notify(p, extra);
            return new ScDailyQuestGetReward { questInfo = QuestInfo(p, q), questType = request.questType };
        }

        /// <summary>One rewarded ad watched for an ad quest.</summary>
        object AddQuestProgress(PlayerState p, JsonData data, List<MessageObj> extra)
        {
            var request = Read<CsDailyQuestUpdateProgress>(data);
            Quest q = QuestOf(request.questDefId, request.questType);
            Require(q.FuncType == AdQuestFunc, "这个任务要在农场里完成");
            Require(p.Done(q.Counter) < q.Target, "任务已经完成了");
            p.Today[q.Counter] = p.Done(q.Counter) + 1;
            return new ScDailyQuestUpdateProgress { questInfo = QuestInfo(p, q), questType = request.questType };
        }

        static PsMarketItem MarketItem(PlayerState p, Order o)
        {
            bool sold = p.OrdersSold.Contains(o.Id);
            int have = p.Count(o.Crop);
            return new PsMarketItem
            {
                itemDefId = o.Id, title = o.Title + CropOf(o.Crop).Name, funcType = 2, funcParam = o.Crop, targetNumber = o.Target,
                progress = sold ? o.Target : Math.Min(have, o.Target), stateCode = sold ? 2 : have >= o.Target ? 1 : 0,
                displayCashAmount = o.Cash, noAudit = o.NoAudit, label = o.Label, exchangeRequireText = o.Require
            };
        }

        /// <summary>Cash goes to the exchange record list: paid out at once, or under review when it needs an audit.</summary>
        void Record(PlayerState p, string label, float cash, int noAudit)
        {
            p.Records.Insert(0, new PsMarketExchangeRecord
            {
                productId = string.Format("{0:yyyyMMddHHmmss}{1:D4}{2:D3}", Now, p.Id, p.Records.Count + 1), createTime = Now.ToString("yyyy-MM-dd HH:mm:ss"),
                stateCode = noAudit == 1 ? 1 : 0, amount = cash, labelText = label
            });
        }

        object SellOrder(PlayerState p, JsonData data, List<MessageObj> extra)
        {
            Order o = Orders.Find(x => x.Id == Read<CsMarketExchange>(data).itemDefId);
            Require(o != null, "订单不存在");
            Require(!p.OrdersSold.Contains(o.Id), "订单已经完成了");
            Require(p.Count(o.Crop) >= o.Target, "未达到要求数量");
            Require(o.Require == "" || p.CheckInDays >= CheckInDaysForCash, o.Require);
            p.Backpack[o.Crop] -= o.Target;
            p.OrdersSold.Add(o.Id);
            p.OrdersDone++;
            Record(p, o.Title + CropOf(o.Crop).Name, o.Cash, o.NoAudit);
            return new ScMarketExchange { marketItem = MarketItem(p, o) };
        }

        static PsCheckInInfo CheckInInfo(PlayerState p) => new PsCheckInInfo
        {
            dayNumber = p.CheckInDays, progress = Math.Min(p.CheckInToday, CheckInGoal), totalProgress = CheckInGoal,
            entries = CheckIns.Select(c => new PsCheckInEntry
            {
                dayNumber = c.Day, displayCashAmount = c.Cash, noAudit = c.NoAudit,
                stateCode = p.CheckInTaken.Contains(c.Day) ? 3 : p.CheckInDays >= c.Day ? 2 : 1
            }).ToList()
        };

        object TakeCheckInReward(PlayerState p, JsonData data, List<MessageObj> extra)
        {
            int day = Read<CsCheckInGetReward>(data).dayNumber;
            CheckIn c = Array.Find(CheckIns, x => x.Day == day);
            Require(c != null, "没有这个签到奖励");
            Require(!p.CheckInTaken.Contains(day), "已领取");
            Require(p.CheckInDays >= day, string.Format("需打卡{0}天领取", day));
            p.CheckInTaken.Add(day);
            Record(p, string.Format("签到{0}天奖励", day), c.Cash, c.NoAudit);
            return new ScCheckInGetReward { dayNumber = day, checkInInfo = CheckInInfo(p) };
        }

        static int Fragments(PlayerState p, int propId) => p.Fragments.TryGetValue(propId, out var n) ? n : 0;

        static PsLotteryItem BagEntry(PlayerState p, BagItem b) => new PsLotteryItem
        {
            propDefId = b.PropId, number = Fragments(p, b.PropId), totalProgress = b.Total,
            stateCode = p.Exchanged.Contains(b.PropId) ? 2 : Fragments(p, b.PropId) >= b.Total ? 1 : 0
        };

        static PsLotterySlot SlotEntry(Slot s) => new PsLotterySlot { slotDefId = s.Id, rewardPropDefId = s.PropId, rewardNumber = s.Number };

        /// <summary>The lottery runs for the current calendar month.</summary>
        PsLotteryInfo LotteryInfo(PlayerState p)
        {
            var month = new DateTime(Now.Year, Now.Month, 1);
            return new PsLotteryInfo
            {
                remainingTimes = p.Draws, remainingFreeTimes = p.FreeDraws, activityBeginTime = month, activityEndTime = month.AddMonths(1).AddDays(-1),
                items = Bag.ConvertAll(b => BagEntry(p, b)), slots = Slots.Select(SlotEntry).ToList()
            };
        }

        /// <summary>A draw is free (priceType 0) while free draws last, else paid by a rewarded ad (3001); both use up a draw.</summary>
        object Draw(PlayerState p, JsonData data, List<MessageObj> extra)
        {
            int priceType = Read<CsLotteryDraw>(data).priceType;
            Require(priceType == 0 || priceType == PropId.RewardVideoAd, "不支持的支付方式");
            Require(p.Draws > 0, "抽奖次数不足");
            Require(priceType != 0 || p.FreeDraws > 0, "免费抽奖次数不足");
            p.Draws--;
            if (priceType == 0)
            {
                p.FreeDraws--;
            }
            int roll = p.Rng.Next(Slots.Sum(s => s.Weight));
            Slot slot = Slots.First(s => (roll -= s.Weight) < 0);
            Give(p, slot.PropId, slot.Number);
            p.Today["draw"] = p.Done("draw") + 1;
            if (slot.PropId == PropId.Coin)
            {
                Notify(p, extra);
            }
            return new ScLotteryDraw { selectSlot = SlotEntry(slot), lotteryInfo = LotteryInfo(p) };
        }

        object ExchangeFragments(PlayerState p, JsonData data, List<MessageObj> extra)
        {
            int propId = Read<CsLotteryExchangeItem>(data).propDefId;
            BagItem b = Bag.Find(x => x.PropId == propId);
            Require(b != null, "没有这个兑换物品");
            Require(!p.Exchanged.Contains(propId), "已经兑换过了");
            Require(Fragments(p, propId) >= b.Total, "碎片不足");
            p.Exchanged.Add(propId);
            return new ScLotteryExchangeItem { exchangeItem = BagEntry(p, b), lotteryInfo = LotteryInfo(p) };
        }
    }
}
