//新手步骤引导
public class CsGuideSetStep
{
    public int noviceStep { get; set; }
}

public class ScGuideSetStep
{
    /// <summary>
    /// The reply echoes a noviceStep, the same field CsGuideSetStep sends.
    /// </summary>
    public int noviceStep { get; set; }
}
