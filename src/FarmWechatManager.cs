/*
 * Wraps the WeChat client for the sign-in flow. Initialize builds a client for the injected
 * environment, initializes it and attaches a private listener that holds a reference back to this
 * manager. Authorize only starts client authorization. The result arrives later in the listener,
 * which re-dispatches it as a WechatSocialAuthorizeResp context event that AccountCommand handles;
 * access-token and user-info callbacks do nothing.
 */
using Zalrevik;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

/// <summary>
/// 微信管理器
/// </summary>
public class FarmWechatManager 
{
    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher contextDispatcher { get; set; }


    [Inject]
    public IEnvironment environment { get; set; }
    
    private IWechatClient _wechatClient;

    private FarmWechatListener _listener;

    private Zalrevik.WechatResponse _accessToken;
    private Zalrevik.WechatResponse _userInfo;

    [PostConstruct]
    public void Initialize()
    {
        _wechatClient = WechatClientFactory.BuildWechatClient(environment);
        _wechatClient.Initialize();

        _listener = new FarmWechatListener(this);
        _wechatClient.SetListener(_listener);
    }

    public void Authorize()
    {
        _wechatClient.Authorize();
    }

    private class FarmWechatListener : IWechatListener
    {
        private FarmWechatManager _parent;

        public FarmWechatListener(FarmWechatManager parent)
        {
            _parent = parent;
        }
        
        public void OnAuthorizeResult(WechatResponse response)
        {
            Debug.Log($"[Farm Wechat] Wechat OnAuthorizeResult ${response}");
            // The parent's context dispatcher turns the client callback into a game event; the
            // listener itself keeps no state.
            _parent.contextDispatcher.Dispatch(FarmEventType.WechatSocialAuthorizeResp, response);
        }

        public void OnAccessToken(WechatResponse response)
        {
        }

        public void OnUserInfo(WechatResponse response)
        {
        }
    }
}
