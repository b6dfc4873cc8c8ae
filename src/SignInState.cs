/// <summary>
/// The path a sign-in is on.
/// </summary>
public enum SignInState
{
    SignInByAccessToken,
    SignInByWechatCodeRequest,
    WechatClientAuthCodeRespSuccess,
    WechatClientAuthCodeRespFailed
}
