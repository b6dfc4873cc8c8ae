//定义项基础类

public class BasedDef
{
    public int id { get; set; }

    public override string ToString()
    {
        // Delegates to Zalrevik.ObjectUtils.ToStringReflection, so derived definitions inherit
        // this text form.
        return Zalrevik.ObjectUtils.ToStringReflection(this);
    }
}
