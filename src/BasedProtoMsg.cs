/// <summary>
/// Abstract base whose ToString delegates to ObjectUtils.ToStringReflection; every derived message
/// inherits that text unless it overrides it.
/// </summary>
public abstract class BasedProtoMsg
{
    public override string ToString()
    {
        return Zalrevik.ObjectUtils.ToStringReflection(this);
    }
}
