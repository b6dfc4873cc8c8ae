//账号

//社会化登录
public class CsAccountSignInSocial : BasedProtoMsg
{
    /// <summary>
    /// Social sign-in request with the provider, the user's id at that provider, and the client's
    /// runtime, package and version details.
    /// </summary>
    public string providerId { get; set; }

    public string providerUserId { get; set; }

    public string runtimePlatform { get; set; }

    public string packageName { get; set; }

    public string versionName { get; set; }

    public int hbType { get; set; }

    public string code { get; set; }
}

public class ScAccountSignInSocial : BasedProtoMsg
{
    public string accessToken { get; set; }

    /// <summary>
    /// userId is typed object here, unlike the int userId in ScAccountSignInAccessToken, so check
    /// its runtime type before treating it as a number.
    /// </summary>
    public object userId { get; set; }
}

//快捷登录
public class CsAccountSignInAccessToken : BasedProtoMsg
{
    public string accessToken { get; set; }
}

/// <summary>
/// A resultCode equal to ResultSuccess (0) marks a successful quick sign-in; no other result codes
/// are named in this class.
/// </summary>
public class ScAccountSignInAccessToken : BasedProtoMsg
{
    /// <summary>
    /// 登录成功
    /// </summary>
    public const int ResultSuccess = 0;

    public int resultCode { get; set; }

    public string accessToken { get; set; }

    public int userId { get; set; }
}

//社会化账号绑定
public class CsAccountConnectSocial : BasedProtoMsg
{
    public string providerId { get; set; }

    public string providerUserId { get; set; }

    public string accessToken { get; set; }

    public string refreshToken { get; set; }

    public string unionId { get; set; }

    public string nickname { get; set; }

    public string imageUrl { get; set; }
}

public class ScAccountConnectSocial : BasedProtoMsg
{
    /// <summary>
    /// Binding result code; unlike the quick sign-in reply, this class defines no success constant.
    /// </summary>
    public int resultCode { get; set; }
}

//获取第三方账号列表
public class CsAccountGetSocialConnections : BasedProtoMsg
{
}

public class ScAccountGetSocialConnections : BasedProtoMsg
{
    /// <summary>
    /// Reply to an empty request; connections is an array, not a List, of the user's linked
    /// third-party accounts.
    /// </summary>
    public PsSocialUserConnection[] connections { get; set; }
}

public class PsSocialUserConnection : BasedProtoMsg
{
    /// <summary>
    /// ga：游戏内匿名登录，仅仅游戏内查看，其他用户不可见
    /// qq：QQ登录
    /// wx：微信登录
    /// </summary>
    public string providerId { get; set; }

    /// <summary>
    /// 第三方账户内的用户Id
    /// </summary>
    public string providerUserId { get; set; }

    /// <summary>
    /// 第三方账户内的昵称
    /// </summary>
    public string displayName { get; set; }

    /// <summary>
    /// 第三方账户内的头像Url
    /// </summary>
    public string imageUrl { get; set; }
}
