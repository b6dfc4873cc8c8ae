/*
 * Runs the sign-in flow and owns the current Account. StartLogin tries a token saved in local
 * storage and otherwise asks for the login panel; the panel's device and WeChat buttons lead to
 * RequestLoginByDeviceId and RequestWechatLogin, which send sign-in messages through
 * AccountMessageSender. Server replies come back through HandleSignInBySocialSuccess and
 * HandleSignInByAccessToken. A success stores the token in local storage, the Account and
 * AccessTokenHolder and dispatches AccountLoginSuccess; a refusal clears all three and calls
 * StartLogin again. WeChat sign-in takes two steps: client authorization yields a code, then that
 * code is sent to the server.
 */
using UnityEngine;
using strange.extensions.context.api;

public class AccountManager
{
    private Account _account;
    private SignInState _signInState;

    [Inject]
    public AccountMessageSender messageSender { get; set; }
    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public global::strange.extensions.dispatcher.eventdispatcher.api.IEventDispatcher contextDispatcher { get; set; }

    [Inject]
    public AppProperties appProperties { get; set; }

    [Inject]
    public FarmWechatManager wechatManager { get; set; }

    [PostConstruct]
    public void Initialize()
    {
        _account = new Account();
    }

    public bool isAccountAuth
    {
        // True only when an Account exists and carries a non-empty token; ClearAccessToken swaps
        // in a fresh Account, which makes this false again.
        get { return account != null && !string.IsNullOrEmpty(account.accessToken); }
    }

    public Account account
    {
        get { return _account; }
        set { _account = value; }
    }

    private AccountLocalStorage _accountLocalStorage = new AccountLocalStorage();

    /// <summary>
    /// 查询是否已有登录token  如果有 用AccountLocalStorage.accessToken 直接登录
    /// 没有则打开登录界面 UI
    /// 点击按钮执行相关登录逻辑 
    /// </summary>
    /// <returns></returns>
    public bool StartLogin()
    {
        string accessToken = _accountLocalStorage.accessToken;

        // Whitespace-only tokens count as missing, as does the empty string that ClearAccessToken
        // writes.
        if (string.IsNullOrWhiteSpace(accessToken))
        {
            contextDispatcher.Dispatch(FarmEventType.AccountShowLoginPanel);
            return false;
        }

        // Returning true only means a token request was sent; the outcome arrives later in
        // HandleSignInByAccessToken.
        SendSignInByAccessToken(accessToken);
        return true;
    }

    /// <summary>
    /// 请求设备登录
    /// </summary>
    public void RequestLoginByDeviceId()
    {
        // Once stored, the same device identifier is reused across sessions, so the server sees a
        // stable provider user id.
        string deviceGuid = GetDeviceGuid();
        RequestLoginDeviceGuid(deviceGuid);
    }

    private void SendSignInByAccessToken(string accessToken)
    {
        _signInState = SignInState.SignInByAccessToken;

        messageSender.CsAccountSignInAccessToken(accessToken);
    }

    private void RequestLoginDeviceGuid(string deviceGuid)
    {
        // Starts from the Android provider, so any platform other than Android and iPhone also
        // uses it.
        string providerId = appProperties.providerAndroid;
        if (Application.platform == RuntimePlatform.Android)
        {
            providerId = appProperties.providerAndroid;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            providerId = appProperties.providerIos;
        }
        // The device identifier goes in as the provider user id, with no code.
        messageSender.CsAccountSignInSocial(providerId, deviceGuid, null);
    }

    private void SendSignInByWechatCode()
    {
        _signInState = SignInState.SignInByWechatCodeRequest;

        // Only the authorization code from the WeChat client is sent; the provider user id stays
        // null.
        messageSender.CsAccountSignInSocial(7.ToString(), null, _wechatAuthorizationCode);
    }

    public void HandleSignInBySocialSuccess(ScAccountSignInSocial payload)
    {
        // A refused sign-in comes back without a token: the login panel opens again.
        if (string.IsNullOrEmpty(payload.accessToken))
        {
            // Clearing first matters: StartLogin then finds no saved token and dispatches
            // AccountShowLoginPanel instead of resending a token.
            ClearAccessToken();
            StartLogin();
            return;
        }
        OnSignInSuccess(payload.accessToken, payload.userId);
    }

    public void HandleSignInByAccessToken(ScAccountSignInAccessToken payload)
    {
        if (payload.resultCode == (int) SocialSignInResultCode.Success)
        {
            OnSignInSuccess(payload.accessToken, payload.userId);
        }
        else
        {
            // Any result code other than Success is handled like a refused sign-in, so the same
            // token is not sent again.
            ClearAccessToken();
            StartLogin();
        }
    }

    private void OnSignInSuccess(string accessToken, object userId)
    {
        _accountLocalStorage.accessToken = accessToken;

        account.accessToken = accessToken;
        // userId arrives untyped and is converted to int by ConvertUtils.
        account.userId = ConvertUtils.ConvertTo<int>(userId);

        AccessTokenHolder.accessToken = accessToken;

        // The payload is the current Account instance; ClearAccessToken later replaces it rather
        // than resetting it.
        contextDispatcher.Dispatch(FarmEventType.AccountLoginSuccess, account);
    }

    #region WechatClient

    public void RequestWechatLogin()
    {
        GetWechatClientAuthCode();
    }

    public void GetWechatClientAuthCode()
    {
        _signInState = SignInState.SignInByWechatCodeRequest;

        wechatManager.Authorize();
    }

    public void OnWechatAuthorizeResponse(Zalrevik.WechatResponse wechatResponse)
    {
        if (wechatResponse.isSuccess)
        {
            _signInState = SignInState.WechatClientAuthCodeRespSuccess;
            // Kept in a field because SendSignInByWechatCode reads it from there rather than
            // taking a parameter.
            _wechatAuthorizationCode = wechatResponse.code;

            SendSignInByWechatCode();
        }
        else
        {
            _signInState = SignInState.WechatClientAuthCodeRespFailed;

            // A failed or cancelled authorization returns to the login panel.
            contextDispatcher.Dispatch(FarmEventType.AccountShowLoginPanel);
        }
    }

    private string _wechatAuthorizationCode;

    #endregion

    public void StartLogout()
    {
        Debug.Log("[Account] 用户登出 注销当前用户登录token");
        ClearAccessToken();

        // The plant reset event is dispatched before the login panel event.
        contextDispatcher.Dispatch(FarmEventType.FarmResetAllPlant);
        contextDispatcher.Dispatch(FarmEventType.AccountShowLoginPanel);
    }

    private void ClearAccessToken()
    {
        // All three token copies are cleared together, so isAccountAuth becomes false and a later
        // StartLogin shows the login panel.
        AccessTokenHolder.accessToken = "";
        _accountLocalStorage.accessToken = "";
        _account = new Account();
    }

    private string GetDeviceGuid()
    {
        string deviceGuid = _accountLocalStorage.deviceGuid;
        if (string.IsNullOrWhiteSpace(deviceGuid))
        {
            // Created only when none is stored; later calls return the saved value unchanged.
            deviceGuid = NewDeviceGuid();
            _accountLocalStorage.deviceGuid = deviceGuid;
        }

        return deviceGuid;
    }

    private string NewDeviceGuid()
    {
        // The identifier takes the form deviceUniqueIdentifier, an underscore, then the current
        // time in milliseconds.
        string timestamp = GameUtils.CurrentTimeMillis().ToString();
        return GetDeviceId() + "_" + timestamp;
    }

    private string GetDeviceId()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }
}
