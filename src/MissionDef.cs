/// <summary>
/// 关卡定义
/// </summary>
public class MissionDef : BasedDef
{
    /// <summary>
    /// Stored separately from the inherited id.
    /// </summary>
    public int levelId { get; set; }
    public int typesNum { get; set; }
    public float horizontal { get; set; }
    public float vertical { get; set; }

}
