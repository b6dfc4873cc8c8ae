/*
 * Builds and sends the two account sign-in requests. The social request adds platform, package
 * identifier and app version to the provider fields and goes through messageChannel. The
 * access-token request carries only the token and goes through SendMessage.
 */
using UnityEngine;

public class AccountMessageSender : BasedMessageSender
{
    [Inject]
    public AppProperties appProperties { get; set; }

    /// <summary>
    /// Every parameter defaults to null; callers pass only the fields their provider uses.
    /// </summary>
    public void CsAccountSignInSocial(string providerId = null, string providerUserId = null, string code = null)
    {
        // Always 0 here, so every request targets the server that the comment beside it lists as 0.
        var hbType = 0; // 设置连接登录服务器 0：测试服务器  1：预发服务器  2：线上服务器 
        var payload = new CsAccountSignInSocial();
        payload.providerId = providerId;
        payload.providerUserId = providerUserId;
        payload.runtimePlatform = appProperties.runtimePlatform;
        payload.packageName = Application.identifier;
        payload.versionName = Application.version;
        payload.hbType = hbType;
        payload.code = code;
        messageChannel.SendMessage(payload);
    }

    public void CsAccountSignInAccessToken(string accessToken)
    {
        var payload = new CsAccountSignInAccessToken();
        payload.accessToken = accessToken;
        SendMessage(payload);
    }
}
