//通用消息结构定义

/// <summary>
/// 通用道具
/// </summary>
public class PsGenericProp
{
    /// <summary>
    /// A public field rather than a property, so serializers that only handle properties will skip
    /// it.
    /// </summary>
    public int id;

    /// <summary>
    ///  数量
    /// </summary>
    public int number;
}
