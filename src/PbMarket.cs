/*
 * Market exchange data: the list fetch returns PsMarketItem entries, an exchange sends an
 * itemDefId and returns that item's updated state, and the record fetch returns past exchanges as
 * PsMarketExchangeRecord. Unlike every other message type in these files, none of these classes is
 * public, so they are internal and usable only within the same assembly.
 */
using System.Collections.Generic;

class PsMarketItem
{
    public int itemDefId { get; set; }

    public int progress { get; set; }

    public int stateCode { get; set; }
    public int funcType { get; set; }
    public int targetNumber { get; set; }
    public float displayCashAmount { get; set; }
    public int funcParam { get; set; }
    public int noAudit { get; set; }
    public string title { get; set; }

    public int label { get; set; }

    public string exchangeRequireText { get; set; }
}

//获取兑换商品
class CsMarketGetItemList
{
}

//兑换商品返回
class ScMarketGetItemList
{
    public List<PsMarketItem> marketItemList { get; set; }
}

//兑换商品
class CsMarketExchange
{
    public int itemDefId { get; set; }
}

//兑换商品返回
class ScMarketExchange
{
    public PsMarketItem marketItem { get; set; }
}

//兑换记录
class PsMarketExchangeRecord
{
    /// <summary>
    /// 商品编号
    /// </summary>
    public string productId { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    public string createTime { get; set; }

    /// <summary>
    /// 发货状态
    /// </summary>
    public int stateCode { get; set; }

    /// <summary>
    /// 金额
    /// </summary>
    public float amount { get; set; }

    public string labelText { get; set; }
}

class CsMarketGetExchangeRecordList
{
}

class ScMarketGetExchangeRecordList
{
    public List<PsMarketExchangeRecord> recordList { get; set; }
}
