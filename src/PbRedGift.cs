using System.Collections.Generic;

//电商钱包
/// <summary>
/// 钱包
/// </summary>
public class PsRedGiftBag : BasedProtoMsg
{
    /// <summary>
    /// 余额
    /// </summary>
    public double balance { get; set; }

    /// <summary>
    /// 是否有提现记录，0：没有，1：有
    /// </summary>
    public int withdrawalRecordFlag { get; set; }

    /// <summary>
    /// 最小可提现金额
    /// </summary>
    public double minWithdrawalAmount { get; set; }

    /// <summary>
    /// 覆盖提示，大于等于该数字金额，均为该值提示
    /// </summary>
    public double moreXWithdrawalAmount { get; set; }

    /// <summary>
    /// Each option is either a fixed amount (type 0) or a manual entry (type 1), where amount
    /// presumably acts as a default.
    /// </summary>
    public List<PsRedGiftGoodsOpt> withdrawalOpts { get; set; }
}

public class PsRedGiftGoodsOpt : BasedProtoMsg
{
    /// <summary>
    /// 金额
    /// </summary>
    public double amount { get; set; }

    /// <summary>
    /// 类型 1=手动输入，0：固定金额
    /// </summary>
    public int type { get; set; }
}

//获取钱包信息
public class CsRedGiftBag : BasedProtoMsg
{
}

//获取钱包信息
public class ScRedGiftBag : BasedProtoMsg
{
    /// <summary>
    /// 钱包
    /// </summary>
    public PsRedGiftBag wallet { get; set; }
}

//3种对话框获取红包
//访问红包
public class CsRedGiftQuestState : BasedProtoMsg
{
    /// <summary>
    /// 红包类型：
    /// 1=历史累计，2=单局游戏内红包，3=连接宠物屋，4=连接炸土豆，5=连续签到
    /// </summary>
    public int redPacketType { get; set; }

    /// <summary>
    /// 红包参数
    /// 
    /// 当redPacketType=1，参数为金额，2=暂为0，3=宠物屋Id，4=炸土豆赛道位置，5=暂为0
    /// </summary>
    public int redPacketParam { get; set; }
}

//访问红包
public class ScRedGiftQuestState : BasedProtoMsg
{
    /// <summary>
    /// 状态码，redPacketType=1 以0值用 1=未满足必要条件，可开放进度条 2=已满足必要条件，待打开 4=已打开，已开放过进度条 3=已打开，待开放进度条 
    /// 其他redPacketType 0值用 137=红包进度为0，138=红包进度非0，139=开放进度条完成，128=红包已经领取
    /// </summary>
    public int stateCode { get; set; }

    /// <summary>
    /// 红包类型：
    /// 1=历史累计，2=单局游戏内红包，3=连接宠物屋，4=连接炸土豆，5=连续签到
    /// </summary>
    public int redPacketType { get; set; }

    /// <summary>
    /// 红包口令
    /// </summary>
    public string redPacketToken { get; set; }
}

//打开红包
public class CsRedGiftOpenReward : BasedProtoMsg
{
    /// <summary>
    /// 红包口令
    /// </summary>
    public string redPacketToken { get; set; }

    /// <summary>
    ///  是否放弃领取红包：0=否，1=是
    /// </summary>
    public int giveUpFlag { get; set; }
}

//打开红包返回
public class ScRedGiftOpenReward : BasedProtoMsg
{
    /// <summary>
    /// 结果码，0成功，1已领取，2=参数错误
    /// </summary>
    public int resultCode { get; set; }

    /// <summary>
    /// 领取的红包金额
    /// </summary>
    public double redPacketAmount { get; set; }

    /// <summary>
    /// 钱包信息
    /// </summary>
    public PsRedGiftBag wallet { get; set; }

    /// <summary>
    ///  放弃领取红包：0=否，1=是，
    /// </summary>
    public int giveUpFlag { get; set; }
}

//兑换
public class CsRedGiftExchange : BasedProtoMsg
{
    /// <summary>
    /// 金额
    /// </summary>
    public double amount { get; set; }

    /// <summary>
    /// 支付宝账号
    /// </summary>
    public string alipayAccount { get; set; }

    /// <summary>
    /// 真实姓名
    /// </summary>
    public string realName { get; set; }

    /// <summary>
    /// 手机号    /// </summary>
    public string mobilePhone { get; set; }
}

/// <summary>
/// Both the new order and the updated wallet come back, so refresh the balance from wallet instead
/// of subtracting locally.
/// </summary>
public class ScRedGiftExchange : BasedProtoMsg
{
    public PsRedGiftGemOrder withdrawalOrder { get; set; }

    public PsRedGiftBag wallet { get; set; }
}

//提现订单
public class PsRedGiftGemOrder : BasedProtoMsg
{
    /// <summary>
    /// 提现Id
    /// </summary>
    public string id { get; set; }

    /// <summary>
    /// 订单生成时间
    /// </summary>
    public string createdAt { get; set; }

    /// <summary>
    /// 用户UID
    /// </summary>
    public int userId { get; set; }

    /// <summary>
    /// 兑换金额
    /// </summary>
    public string amount { get; set; }

    /// <summary>
    /// 支付宝账号
    /// </summary>
    public string alipayAccount { get; set; }

    /// <summary>
    /// 真实姓名
    /// </summary>
    public string realName { get; set; }

    /// <summary>
    /// 手机号码
    /// </summary>
    public string mobilePhone { get; set; }

    /// <summary>
    /// 兑换成功时间，空值值未到账
    /// </summary>
    public string successTime { get; set; }

    /// <summary>
    /// 状态，0：未到账，1已到账
    /// </summary>
    public int successFlag { get; set; }
}

//兑换记录
public class CsRedGiftExchangeHistory : BasedProtoMsg
{
}

public class ScRedGiftExchangeHistory : BasedProtoMsg
{
    public List<PsRedGiftGemOrder> orders { get; set; }
}
