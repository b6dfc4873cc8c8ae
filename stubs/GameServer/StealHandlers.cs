// Stands in for the game server's steal-crops and pet services.
using System;
using System.Collections.Generic;
using LitJson;
using TinyFarm;

namespace GameServer
{
    public partial class FarmServer
    {
        public const int TargetCount = 4, TicketSeconds = 1800;

        // The metadata's npcs; a made-up farm's imageUrl is the npc id.
        static readonly string[] MadeUpNames = { "张小花", "李大牛", "王果果", "赵田田", "Farmer Joe" };

        PsStealingVege StealInfo(PlayerState p) => new PsStealingVege
        {
            tickets = p.Tickets, addTicketCountDown = Seconds(p.NextTicketAt - Now),
            targetUsers = p.Targets.ConvertAll(t => t.Entry), defenseRecords = new List<PsStealingVegeRecordEntry>(p.Defence)
        };

        /// <summary>New targets: the other players first, then made-up farms (every third of them keeps a dog).</summary>
        void FillTargets(PlayerState p)
        {
            List<PlayerState> others = Players.FindAll(o => o != p);
            int start = p.TargetSeq;
            p.Targets.Clear();
            for (int i = 0; i < TargetCount; i++)
            {
                int seq = ++p.TargetSeq;
                PlayerState victim = i < others.Count ? others[(start + i) % others.Count] : null;
                p.Targets.Add(new Target
                {
                    Victim = victim,
                    Dog = victim == null && seq % 3 == 0,
                    Crop = victim?.Plots.FindLast(x => x.Unlocked).Id ?? Crops[seq % 3].Id,
                    Entry = new PsStealingVegeRecordEntry
                    {
                        id = seq, nickname = victim?.Nickname ?? MadeUpNames[seq % MadeUpNames.Length],
                        imageUrl = victim?.ImageUrl ?? (seq % MadeUpNames.Length + 1).ToString()
                    }
                });
            }
        }

        void RequireSteal(PlayerState p) => Require(StealUnlocked(p), "偷菜功能还没有开启");

        object GetStealList(PlayerState p, JsonData data, List<MessageObj> extra)
        {
            RequireSteal(p);
            if (p.Targets.Count == 0)
            {
                FillTargets(p);
            }
            return new ScGetStealingVege { stealingVege = StealInfo(p) };
        }

        /// <summary>After a rewarded ad.</summary>
        object RefreshTargets(PlayerState p, JsonData data, List<MessageObj> extra)
        {
            RequireSteal(p);
            FillTargets(p);
            return new ScFreshTargetUsers { stealingVege = StealInfo(p) };
        }

        /// <summary>After a rewarded ad, once the countdown since the last added ticket is over.</summary>
        object AddTicket(PlayerState p, JsonData data, List<MessageObj> extra)
        {
            RequireSteal(p);
            Require(Now >= p.NextTicketAt, "还不能增加次数");
            p.Tickets++;
            p.NextTicketAt = Now.AddSeconds(TicketSeconds);
            return new ScStealVegeAddTicket { stealingVege = StealInfo(p) };
        }

        /// <summary>
        /// Takes 1-3 of the target's crop, unless a fed dog guards it: the target's pet, or a made-up farm's dog.
        /// A real target loses the crops and gets a defence record, pushed to it with its next heartbeat.
        /// </summary>
        object Attack(PlayerState p, JsonData data, List<MessageObj> extra)
        {
            RequireSteal(p);
            int id = Read<CsStealVegeAttackTarget>(data).recordId;
            Target target = p.Targets.Find(t => t.Entry.id == id);
            Require(target != null, "目标不存在");
            Require(target.Entry.state == 0, "已经偷过这家了");
            Require(p.Tickets > 0, "偷菜次数不足");
            p.Tickets--;
            PsStealingVegeRecordEntry entry = target.Entry;
            bool caught = target.Victim?.Defending(Now) ?? target.Dog;
            entry.state = caught ? 2 : 1;
            if (!caught)
            {
                entry.rewardPropId = entry.lossPropId = target.Crop;
                entry.rewardPropNumber = entry.lossPropNumber = 1 + entry.id % 3;
                Give(p, target.Crop, entry.rewardPropNumber);
            }
            PlayerState victim = target.Victim;
            if (victim != null)
            {
                if (!caught)
                {
                    victim.Backpack[target.Crop] = Math.Max(0, victim.Count(target.Crop) - entry.lossPropNumber);
                }
                var record = new PsStealingVegeRecordEntry
                {
                    id = victim.Defence.Count + 1, state = entry.state, nickname = p.Nickname, imageUrl = p.ImageUrl,
                    lossPropId = entry.lossPropId, lossPropNumber = entry.lossPropNumber
                };
                victim.Defence.Add(record);
                victim.NewDefence.Enqueue(record);
            }
            return new ScStealVegeAttackTarget { stealingVege = StealInfo(p), attackTarget = entry };
        }

        /// <summary>Hands over the oldest defence record the player has not been told about yet.</summary>
        object HeartBeat(PlayerState p, JsonData data, List<MessageObj> extra) => new ScStealVegeHeartBeat
        {
            stealingVege = StealInfo(p), enemyRecord = p.NewDefence.Count > 0 ? p.NewDefence.Dequeue() : null
        };

        /// <summary>The dog guards the farm while it has food: defenseEndCountDown is the food left, in seconds.</summary>
        PsPetHouse PetHouse(PlayerState p) => new PsPetHouse
        {
            petStateCode = p.HasPet ? 1 : 0, remainingFeedTimes = p.Feeds, defenseEndCountDown = p.HasPet ? Seconds(p.FoodUntil - Now) : 0
        };

        /// <summary>Adopted after a rewarded ad, once stealing is on; it comes hungry.</summary>
        object BuyPet(PlayerState p, JsonData data, List<MessageObj> extra)
        {
            Require(StealUnlocked(p), "宠物在开启偷菜功能后开启");
            Require(!p.HasPet, "已经有狗狗了");
            p.HasPet = true;
            p.FoodUntil = Now;
            return new ScBuyPet { petHouse = PetHouse(p) };
        }

        /// <summary>After a rewarded ad: adds PetFedValue seconds of food, up to PetMaxDefenceTime.</summary>
        object FeedPet(PlayerState p, JsonData data, List<MessageObj> extra)
        {
            Require(p.HasPet, "还没有领养狗狗");
            Require(p.Feeds > 0, "今日喂养次数已用完");
            int left = Seconds(p.FoodUntil - Now);
            Require(left < PetMaxDefenceTime, "狗狗已经吃饱了，过会再喂吧");
            p.Feeds--;
            p.FoodUntil = Now.AddSeconds(Math.Min(left + PetFedValue, PetMaxDefenceTime));
            return new ScFeedPetFood { petHouse = PetHouse(p) };
        }
    }
}
