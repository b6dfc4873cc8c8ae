/// <summary>
/// 道具定义
/// </summary>
public class PropDef : BasedDef
{
    public int type { get; set; }
    public string name { get; set; }

    /// <summary>
    /// Derived from the inherited id on each read; for example, id 12 gives "12".
    /// </summary>
    public string imageResId
    {
        get
        {
            return id.ToString();
        }
    }
}
