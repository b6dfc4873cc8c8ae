/// <summary>
/// 加载进度的具体定义
/// 这个类定义某个模块加载进度是否依赖其它模块,
/// </summary>
public class TinyFarmLoadProgressDef
{
    //子模块加载类型
    public TinyFarmLoadProgress.ProgressEnum progressEnum;
    //子模块加载进度
    public float progress;
    //是否依赖其他模块
    public bool required;
    //加载完成时是否显示启动下个场景,对于加载进度里面最后一步，用完结标记直接显示场景，并不依赖上一个过程
    public bool dispatchNextStepEvent;
}
