namespace Zalrevik
{
    /// <summary>
    /// A WeChat sign-in client; results come back through the listener set with SetListener.
    /// </summary>
    public interface IWechatClient
    {
        WechatProperties properties { get; set; }
        void Initialize();
        void Authorize();
        void ExchangeAccessToken(string code);
        void GetUserInfo(string accessToken, string openid);
        void SetListener(IWechatListener listener);
    }
}
