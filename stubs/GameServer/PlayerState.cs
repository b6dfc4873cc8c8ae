// Stands in for the game server's player store: one player's state, kept in memory, and the day-by-day limits.
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>
    /// A plot: locked until bought, idle when End is null, growing until End, sick from SickAt on
    /// (growth stops there until it is treated).
    /// </summary>
    public class Plot
    {
        public int Id;
        public bool Unlocked;
        public DateTime? End;
        public DateTime? SickAt;
    }

    public class PlayerState
    {
        // Daily allowances, given again at the start of each server day.
        public const int DailySingleSpeedUps = 10, DailyAllSpeedUps = 5, DailyCars = 5, DailyBoxes = 5,
            DailyDraws = 10, DailyFreeDraws = 2, DailyTickets = 3, DailyFeeds = 5;

        public int Id;
        public string Token, Nickname, ImageUrl = "";
        public int Coin = 200, Energy = 3, GuideStep;
        public readonly List<Plot> Plots = new List<Plot>();
        public readonly SortedDictionary<int, int> Backpack = new SortedDictionary<int, int>();
        public readonly List<PsSocialUserConnection> Connections = new List<PsSocialUserConnection>();
        public DateTime Day;
        public int SingleSpeedUps, AllSpeedUps, Cars, Boxes, Planted, OrdersDone;
        /// <summary>What was done today, by quest counter ("plant", "harvest", "draw", "ad&lt;quest id&gt;").</summary>
        public readonly Dictionary<string, int> Today = new Dictionary<string, int>();
        public readonly HashSet<int> QuestsTaken = new HashSet<int>();
        public readonly HashSet<int> OrdersSold = new HashSet<int>();
        internal readonly List<PsMarketExchangeRecord> Records = new List<PsMarketExchangeRecord>();
        public int CheckInDays, CheckInToday;
        public readonly HashSet<int> CheckInTaken = new HashSet<int>();
        public int Draws, FreeDraws;
        public readonly Dictionary<int, int> Fragments = new Dictionary<int, int>();
        public readonly HashSet<int> Exchanged = new HashSet<int>();
        public int Tickets, TargetSeq;
        public DateTime NextTicketAt;
        public readonly List<Target> Targets = new List<Target>();
        public readonly List<PsStealingVegeRecordEntry> Defence = new List<PsStealingVegeRecordEntry>();
        public readonly Queue<PsStealingVegeRecordEntry> NewDefence = new Queue<PsStealingVegeRecordEntry>();
        public bool HasPet;
        public DateTime FoodUntil;
        public int Feeds;
        public Random Rng;
        /// <summary>What the client reported (the callback info of each rewarded video).</summary>
        public readonly List<CsSystemClientReport> Reports = new List<CsSystemClientReport>();

        public PlayerState(int id)
        {
            Id = id;
            Token = Guid.NewGuid().ToString("N");
            Rng = new Random(id);
            foreach (var crop in FarmServer.Crops)
            {
                Plots.Add(new Plot { Id = crop.Id, Unlocked = crop.Id == 1 });
            }
        }

        public int Count(int propId) => Backpack.TryGetValue(propId, out var n) ? n : 0;

        public int Done(string counter) => Today.TryGetValue(counter, out var n) ? n : 0;

        public bool Defending(DateTime now) => HasPet && FoodUntil > now;

        /// <summary>Starts a new day when the server clock has passed midnight since the last request.</summary>
        public void Roll(DateTime now)
        {
            if (now.Date == Day)
            {
                return;
            }
            Day = now.Date;
            SingleSpeedUps = DailySingleSpeedUps;
            AllSpeedUps = DailyAllSpeedUps;
            Cars = DailyCars;
            Boxes = DailyBoxes;
            Draws = DailyDraws;
            FreeDraws = DailyFreeDraws;
            Tickets = DailyTickets;
            Feeds = DailyFeeds;
            CheckInToday = 0;
            Today.Clear();
            QuestsTaken.Clear();
            Targets.Clear();
            OrdersSold.RemoveWhere(id => FarmServer.Orders.Find(o => o.Id == id).Daily);
        }
    }

    /// <summary>A steal target: another player's farm, or a made-up one (Victim null) that may keep a dog.</summary>
    public class Target
    {
        public PsStealingVegeRecordEntry Entry;
        public PlayerState Victim;
        public bool Dog;
        public int Crop;
    }
}
