/*
 * Typed shapes that LitJson fills from the metadata JSON, one list per top-level key. Items in the
 * options, props and npcs lists later receive their raw elements in __SourceData__.
 */
using System.Collections.Generic;

/// <summary>
/// 源数据格式 。
/// 和json配置文件一一对应
/// </summary>
public class RawDefMetadataLib : RawDefBased
{
    public List<RawDefOption> options { get; set; }

    /// <summary>
    /// Typed only as RawDefBased, so prop fields reach PropDef through the attached __SourceData__
    /// alone.
    /// </summary>
    public List<RawDefBased> props { get; set; }

    public List<RawDefNpc> npcs { get; set; }

    /// <summary>
    /// No raw elements are attached here; these entries are read through their typed fields only.
    /// </summary>
    public List<RawDefStrings> strings { get; set; }
}

//=============================================
//============= 几个 def =======================
//=============================================

public class RawDefOption : RawDefBased
{
    public int id { get; set; }
    /// <summary>
    /// Typed object so any JSON value fits; GameDefManager converts it to text with
    /// Convert.ToString.
    /// </summary>
    public object value { get; set; }
}

public class RawDefNpc : RawDefBased
{
    public int id { get; set; }
    public string nickname { get; set; }
}

public class RawDefBall : RawDefBased
{
    public int id { get; set; }
    public object value { get; set; }
    public object displayValue { get; set; }
    public object rewardExp { get; set; }
    public object rewardScore { get; set; }
    public object meshImg { get; set; }
    public object meshColor { get; set; }
}

public class RawDefMission : RawDefBased
{
    public int id { get; set; }
    public object goalBallId { get; set; }
    public object lowBallId { get; set; }
}

public class RawDefBallSize : RawDefBased
{
    public int id { get; set; }
    public object sizeRatio { get; set; }
}

public class RawDefStrings : RawDefBased
{
    public string code { get; set; }
    public string zhcnValue { get; set; }
    public string enValue { get; set; }
}
