/*
 * Holds game option values. GameDefManager fills each field tagged with GameOptionAttr from the
 * option pair whose key is the attribute's id, converted to the field's type; with no such pair, a
 * field keeps the initializer shown here.
 */
using Zalrevik;
using System;

public class TFGameOption
{
    [GameOptionAttr(2004)]
    public int GlobalSpeedUpTime;

    [GameOptionAttr(4001)]
    public int redGiftState;

    [GameOptionAttr(4003)]
    public int SpriteInterstitialADState;

    /// <summary>
    /// Untagged, so option refreshes never write it; GameDefManager derives it from redGiftState.
    /// </summary>
    public LoginMode loginMode;

    public override string ToString()
    {
        return this.ToStringReflection();
    }

    [GameOptionAttr(6003)]
    public int CarWaitTime = 10;

    [GameOptionAttr(6002)]
    public int CarFreshTime = 10;

    [GameOptionAttr(4002)]
    public int salePlantState = 1;

    [GameOptionAttr(5003)]
    public int chestStayTime = 8;

    /// <summary>
    /// 单个加速时间 in (s)
    /// 文件没有这条时，默认为10分钟，也就是600（s）
    /// </summary>
    [GameOptionAttr(2002)]
    public int SingleSpeedUpTime = 600;

    [GameOptionAttr(6501)]
    public int PetFedValue = 7200;

    [GameOptionAttr(6502)]
    public int PetMaxDefenceTime = 21600;

    [GameOptionAttr(6404)]
    public int UnlockStealRequireLandCount = 9;
    [GameOptionAttr(6405)]
    public int UnlockStealRequireOrderCount = 2;
}
/// <summary>
/// Links a TFGameOption field to the numeric key of a metadata or remote option.
/// </summary>
public class GameOptionAttr : Attribute
{
    public GameOptionAttr()
    {
    }
    public GameOptionAttr(int id)
    {
        this.Id = id;
    }
    public int Id { get; set; }
}
