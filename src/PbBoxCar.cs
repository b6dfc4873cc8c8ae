//小车箱子

public class PsCarBoxInfo
{
    public int carRemainingTimes { get; set; }

    public int boxRemainingTimes { get; set; }
}

/// <summary>
/// Empty request; the reply holds the remaining car and box counts.
/// </summary>
public class CsGetCarBoxInfo
{
}

public class ScGetCarBoxInfo
{
    public PsCarBoxInfo carBoxInfo { get; set; }
}

public class CsRecieveCarReward
{
}

/// <summary>
/// Car and box reward replies share one shape: the refreshed counts plus the granted prop.
/// </summary>
public class ScRecieveCarReward
{
    public PsCarBoxInfo carBoxInfo { get; set; }

    public PsGenericProp rewardProp { get; set; }
}

public class CsRecieveBoxReward
{
}

public class ScRecieveBoxReward
{
    public PsCarBoxInfo carBoxInfo { get; set; }

    public PsGenericProp rewardProp { get; set; }
}
