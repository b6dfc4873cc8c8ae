/*
 * Two groups of messages: daily quests and vegetable stealing. Quest requests carry a questType
 * that every quest reply echoes; the reward and progress calls also name a questDefId and return
 * that quest's updated PsQuestInfo. Stealing requests carry nothing, except the attack, which
 * sends a recordId. Every stealing reply returns the whole PsStealingVege; the attack reply adds
 * the targeted entry, and the heartbeat reply adds an enemy record.
 */
using System.Collections.Generic;

//任务

public class PsQuestInfo
{
    public int questDefId { get; set; }

    public int displayProgress { get; set; }

    public int displayTotalProgress { get; set; }

    /// <summary>
    /// 领取状态：0=未领取（未达成），1=已经领取
    /// </summary>
    public int stateCode { get; set; }

    public string title { get; set; }

    public string description { get; set; }

    /// <summary>
    /// 任务功能类型，0：路由无操作，1：金币农场尝试一次
    /// </summary>
    public int funcType { get; set; }

    /// <summary>
    /// The reward for this quest, given as a PsGenericProp id and number.
    /// </summary>
    public PsGenericProp rewardProp { get; set; }
}

//每日任务获取列表
public class CsDailyQuestGetList
{
    public int questType { get; set; }
}

public class ScDailyQuestGetList
{
    public int questType { get; set; }

    public List<PsQuestInfo> questList { get; set; }
}

//领取任务奖励
public class CsDailyQuestGetReward
{
    public int questDefId { get; set; }

    public int questType { get; set; }
}

//领取任务奖励
public class ScDailyQuestGetReward
{
    public PsQuestInfo questInfo { get; set; }

    public int questType { get; set; }
}

//更新每日任务进度
public class CsDailyQuestUpdateProgress
{
    public int questDefId { get; set; }

    public int questType { get; set; }
}

//更新每日任务进度
public class ScDailyQuestUpdateProgress
{
    public PsQuestInfo questInfo { get; set; }

    public int questType { get; set; }
}
//拉菜
public class PsStealingVegeRecordEntry
{
    /// <summary>
    /// One entry type serves both targetUsers and defenseRecords, carrying the other player's name
    /// and image plus a lost prop id and count and a rewarded prop id and count.
    /// </summary>
    public int id { get; set; }

    public int state { get; set; }

    public string nickname { get; set; }

    public string imageUrl { get; set; }

    public int lossPropId { get; set; }

    public int lossPropNumber { get; set; }

    public int rewardPropId { get; set; }
    public int rewardPropNumber { get; set; }
}

public class PsStealingVege
{
    /// <summary>
    /// 拉菜券
    /// </summary>
    public int tickets { get; set; }

    /// <summary>
    /// 刷新券倒计时:秒
    /// </summary>
    public int addTicketCountDown { get; set; }

    public List<PsStealingVegeRecordEntry> targetUsers { get; set; }

    public List<PsStealingVegeRecordEntry> defenseRecords { get; set; }
}

public class CsGetStealingVege
{
}

public class ScGetStealingVege
{
    public PsStealingVege stealingVege { get; set; }
}

public class CsFreshTargetUsers
{
}

public class ScFreshTargetUsers
{
    public PsStealingVege stealingVege { get; set; }
}

public class CsStealVegeAddTicket
{
}

public class ScStealVegeAddTicket
{
    public PsStealingVege stealingVege { get; set; }
}

public class CsStealVegeAttackTarget
{
    public int recordId { get; set; }
}

public class ScStealVegeAttackTarget
{
    public PsStealingVege stealingVege { get; set; }

    public PsStealingVegeRecordEntry attackTarget { get; set; }
}

public class CsStealVegeHeartBeat
{
}

public class ScStealVegeHeartBeat
{
    public PsStealingVege stealingVege { get; set; }

    public PsStealingVegeRecordEntry enemyRecord { get; set; }
}
