using System.Collections.Generic;

//玩家帐户数据同步

/// <summary>
/// 玩家基础信息
/// </summary>
public class PsUserInfo
{
    /// <summary>
    /// 玩家Id
    /// </summary>
    public int id;

    /// <summary>
    /// 玩家昵称
    /// </summary>
    public string nickname;

    /// <summary>
    /// 玩家头像地址
    /// </summary>
    public string imageUrl;

    /// <summary>
    /// 玩家拥有的金币
    /// </summary>
    public int coin;

    /// <summary>
    /// 玩家拥有的口粮
    /// </summary>
    public int energy;

    /// <summary>
    /// 新手引导步骤
    /// </summary>
    public int noviceStep;
}

/// <summary>
/// 进入游戏
/// </summary>
public class CsUserEnterGame
{
}

/// <summary>
/// 进入游戏返回
/// </summary>
public class ScUserEnterGame
{
}

/// <summary>
/// 获取玩家在线基本信息
/// </summary>
public class CsUserGetUserInfo
{
}

/// <summary>
/// 获取玩家在线基本信息返回
/// </summary>
public class ScUserGetUserInfo
{
    /// <summary>
    /// PsUserInfo uses public fields, unlike the property-based messages around it.
    /// </summary>
    public PsUserInfo userInfo { get; set; }
}

/// <summary>
/// 玩家在线属性变更项
/// </summary>
public class PsUserNotifyPropertyItem
{
    public int propDefId { get; set; }

    public int value { get; set; }
}

/// <summary>
/// 玩家在线属性变更返回
/// </summary>
public class ScUserNotifyPropertyUpdated
{
    /// <summary>
    /// Each entry reports a changed value by propDefId, so only the listed properties change.
    /// </summary>
    public List<PsUserNotifyPropertyItem> properties { get; set; }
}
