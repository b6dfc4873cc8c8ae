using Zalrevik;

public class AppProperties
{
    /// <summary>
    /// app包内运行平台 IOS or Android
    /// </summary>
    public string runtimePlatform { get; set; }

    /// <summary>
    /// app包名
    /// </summary>
    public string packageName { get; set; }

    /// <summary>
    /// app 版本
    /// </summary>
    public string versionName { get; set; }

    /// <summary>
    /// Provider codes are sent as strings; Android, iOS and mini program each use their own code.
    /// </summary>
    public string providerAndroid { get; set; } = "80";
    
    public string providerIos { get; set; } = "81";

    /// <summary>
    /// 微信小程序的
    /// </summary>
    public string providerWechatMobile { get; set; } = "7";
    
    public string gpvOptionGameId { get; set; } = "tinyfarm-cn";

    /// <summary>
    /// 渠道分发类型
    /// </summary>
    [Value("app-channel-type")]
    public AppChannelType channelType { get; set; }

    [Value("app-provider-type")]
    public AdsProvider adsProvider { get; set; }

    [Value("game.service-url")]
    public string gameServiceUrl { get; set; }
}
