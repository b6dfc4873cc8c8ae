/*
 * Bridges account-related context events to AccountManager and the popup system. Execute retains
 * the command and then registers one listener per event. The remaining handlers forward to
 * AccountManager or open the login panel. The WeChat authorization response arrives as an event;
 * its data is cast to a Zalrevik.WechatResponse before being passed on.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;

public class AccountCommand : EventCommand
{
    [Inject]
    public AccountManager accountManager { get; set; }

    private SignInState _signInState;


    [Inject]
    public PopupMediator popupMediator { get; set; }

    [Inject]
    public PlayerMessageSender playerMessageSender { get; set; }

    [Inject]
    public FarmWechatManager wechatManager { get; set; }

    public override void Execute()
    {
        // Retain keeps the command from being released when Execute returns, so the listeners
        // registered below stay attached to a live command.
        Retain();
        Debug.Log($"[Account] AccountCommand start.");

        // Nothing in this class removes these listeners, so the retained command keeps handling
        // these events.
        dispatcher.AddListener(FarmEventType.GameStarted, OnGameStarted);
        dispatcher.AddListener(FarmEventType.AccountShowLoginPanel, OnAccountShowLoginPanel);
        dispatcher.AddListener(FarmEventType.AccountStartLoginReq, OnAccountStartLoginReq);
        dispatcher.AddListener(FarmEventType.AccountLoginDeviceReq, OnAccountLoginDeviceReq);
        dispatcher.AddListener(FarmEventType.AccountLoginWechatReq, OnAccountLoginWechatReq);
        dispatcher.AddListener(FarmEventType.WechatSocialAuthorizeResp, OnWechatSocialAuthorizeResp);
        dispatcher.AddListener(FarmEventType.AccountLogoutRequest, OnAccountLogoutRequest);
        Debug.Log($"[Account] AccountCommand Initialized.");
    }

    private void OnGameStarted()
    {
    }

    private void OnAccountShowLoginPanel()
    {
        popupMediator.OpenPanel(PanelKeys.LoginPanel);
    }

    private void OnAccountStartLoginReq()
    {
        Debug.Log($"[Account] OnAccountStartLoginReq");
        accountManager.StartLogin();
    }

    private void OnAccountLoginWechatReq()
    {
        Debug.Log($"[Account] OnAccountLoginWechatReq");
        accountManager.RequestWechatLogin();
    }

    private void OnAccountLoginDeviceReq()
    {
        Debug.Log($"[Account] OnAccountLoginDeviceReq");
        accountManager.RequestLoginByDeviceId();
    }

    private void OnAccountLogoutRequest()
    {
        Debug.Log($"[Account] OnAccountLogoutRequest");
        accountManager.StartLogout();
    }

    private void OnWechatSocialAuthorizeResp(IEvent payload)
    {
        // A direct cast, so event data of any other type throws InvalidCastException here.
        var wechatResponse = (Zalrevik.WechatResponse) payload.data;
        accountManager.OnWechatAuthorizeResponse(wechatResponse);
    }

}
