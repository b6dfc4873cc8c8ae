/// <summary>
/// NPC定义
/// </summary>
public class NpcDef : BasedDef
{
    /// <summary>
    /// Filled from each NPC's JSON element in GameDefManager.InitializeNpcDefs.
    /// </summary>
    public string nickname { get; set; }
    public int level { get; set; }
    public string imageUrl { get; set; }
}
