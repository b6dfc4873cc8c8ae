/*
 * Farmland messages: most requests name one plot by farmlandDefId, but the list fetch and the
 * speed-up info fetch carry no fields. Each reply returns that plot's refreshed PsFarmland, except
 * the list fetch and speed-up-all, which return a list. Plant and single speed-up both take a
 * priceType, but the codes are reversed: plant uses 0 for coin and 1 for video ad, while speed-up
 * uses 0 for video ad and 1 for coin.
 */
using System.Collections.Generic;

//农场地
public class PsFarmland
{
    public int farmlandDefId { get; set; }

    public int stateCode { get; set; }

    public int plantPriceCoin { get; set; }

    /// <summary>
    /// 生长期时间，秒
    /// </summary>
    public int workDuration { get; set; }

    /// <summary>
    /// 倒计时,秒
    /// </summary>
    public int countDown { get; set; }

    /// <summary>
    /// 状态倒计时,秒
    /// </summary>
    public int stateCountDown { get; set; }

    /// <summary>
    /// 解锁需要金币
    /// </summary>
    public int unlockPriceCoin { get; set; }
}

//获取菜地列表
public class CsFarmlandGetList
{
}

//获取菜地列表返回
public class ScFarmlandGetList
{
    public List<PsFarmland> farmlandList { get; set; }
}

//菜地解锁
public class CsFarmlandUnlock
{
    public int farmlandDefId { get; set; }
}

//菜地解锁返回
public class ScFarmlandUnlock
{
    public PsFarmland farmland { get; set; }
}

//菜地种菜
public class CsFarmlandPlant
{
    public int farmlandDefId { get; set; }

    /// <summary>
    /// 0:Coin,1:AdVideo
    /// </summary>
    public int priceType { get; set; }
}

//菜地种菜返回
public class ScFarmlandPlant
{
    public PsFarmland farmland { get; set; }
}

//菜地收获
public class CsFarmlandHarvest
{
    public int farmlandDefId { get; set; }
}

//菜地收获返回
public class ScFarmlandHarvest
{
    public PsFarmland farmland { get; set; }
}

//菜地补种
public class CsFarmlandRepair
{
    public int farmlandDefId { get; set; }
}

//菜地补种返回
public class ScFarmlandRepair
{
    public PsFarmland farmland { get; set; }
}

//菜地加速
public class CsFarmlandSpeedUp
{
    public int farmlandDefId { get; set; }

    /// <summary>
    /// 0:AdVideo,1:Coin
    /// </summary>
    public int priceType { get; set; }
}

//菜地加速返回
public class ScFarmlandSpeedUp
{
    public PsFarmland farmland { get; set; }
}

//菜地激素
public class CsFarmlandSpeedUpAll
{
    /// <summary>
    /// Although it sends one farmlandDefId, the reply is a whole list of PsFarmland rather than a
    /// single plot.
    /// </summary>
    public int farmlandDefId { get; set; }
}

//菜地激素返回
public class ScFarmlandSpeedUpAll
{
    public List<PsFarmland> farmlandList { get; set; }
}

/// <summary>
/// remainingSingleTimes uses -1 for unlimited, so test for -1 before treating it as a count;
/// remainingAllTimes documents no such sentinel.
/// </summary>
public class PsFarmlandGetSpeedUp
{
    /// <summary>
    /// 单个加速剩余次数，-1为无限次数
    /// </summary>
    public int remainingSingleTimes { get; set; }

    /// <summary>
    /// 整组加速剩余次数
    /// </summary>
    public int remainingAllTimes { get; set; }
}

//获取加速信息
public class CsFarmlandGetSpeedUp
{
}

//获取加速信息返回
public class ScFarmlandGetSpeedUp
{
    public PsFarmlandGetSpeedUp speedUpInfo { get; set; }
}
