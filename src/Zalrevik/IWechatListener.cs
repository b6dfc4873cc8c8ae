namespace Zalrevik
{
    /// <summary>
    /// Receives the results of an IWechatClient's calls.
    /// </summary>
    public interface IWechatListener
    {
        void OnAuthorizeResult(WechatResponse response);
        void OnAccessToken(WechatResponse response);
        void OnUserInfo(WechatResponse response);
    }
}
