/// <summary>
/// Marks the analytics SDK wrappers that SdkManager starts and reports to.
/// </summary>
public interface SdkLike
{
}
