using System.Collections.Generic;

//背包

public class PsBackpackItem
{
    /// <summary>
    /// 道具定义Id
    /// </summary>
    public int propDefId { get; set; }

    /// <summary>
    /// 数量
    /// </summary>
    public int number { get; set; }
}

//获取背包道具列表
public class CsBackpackGetItemList
{
}

//获取背包道具列表返回
public class ScBackpackGetItemList
{
    /// <summary>
    /// The list may be null or empty for an empty backpack; each entry pairs a prop definition id
    /// with its count.
    /// </summary>
    public List<PsBackpackItem> items { get; set; }
}
