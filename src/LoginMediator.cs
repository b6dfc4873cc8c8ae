/*
 * Connects the login panel to the rest of the game. OnRegister initializes the view, turns its
 * device and WeChat button events into context login requests, opens the policy pages and forwards
 * button sounds. Button visibility is recomputed from the game option's login mode whenever the
 * view is shown or remote game options change, and once during registration.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class LoginMediator : BasedMediator
{
    [Inject]
    public LoginView view { get; set; }

    [Inject]
    public TFGameOption gameOption { get; set; }

    public override void OnRegister()
    {
        view.Init();

        // The view raises these events only after its agreement toggle is on, so requests
        // dispatched here have already passed that check.
        view.eventDispatcher.AddListener(LoginView.EventType.LoginDevice, () => { this.contextDispatcher.Dispatch(FarmEventType.AccountLoginDeviceReq); });
        view.eventDispatcher.AddListener(LoginView.EventType.LoginWechat, () => { this.contextDispatcher.Dispatch(FarmEventType.AccountLoginWechatReq); });

        view.eventDispatcher.AddListener(LoginView.ToYinSiZhengCePage, ToYinSiZhengCePage);
        view.eventDispatcher.AddListener(LoginView.ToFuWuXieYiPage, ToFuWuXieYiPage);

        view.eventDispatcher.AddListener(Panel.ViewShow, OnViewShow);
        view.eventDispatcher.AddListener(AudioType.ButtonSound, PlayBtnSound);

        contextDispatcher.AddListener(FarmEventType.SystemRemoteGameOptionsUpdated, OnGameOptionsUpdated);
        // The first refresh, so the buttons match the login mode before any show or options event
        // arrives.
        OnViewShow();
    }

    private void OnGameOptionsUpdated()
    {
        RefreshBtnState();
    }

    private void OnViewShow()
    {
        RefreshBtnState();
    }

    private void RefreshBtnState()
    {
        // A login mode other than the three checked below leaves both flags false.
        bool deviceLogin = false;
        bool wechatLogin = false;

        if (gameOption.loginMode == LoginMode.GUESS)
        {
            deviceLogin = true;
        }
        else if (gameOption.loginMode == LoginMode.WECHAT)
        {
            wechatLogin = true;
        }
        else if (gameOption.loginMode == LoginMode.GUESS_AND_WECHAT)
        {
            deviceLogin = true;
            wechatLogin = true;
        }

        view.SetDeviceLoginBtnState(deviceLogin);
        view.SetWechatLoginBtnState(wechatLogin);
    }

    private void ToYinSiZhengCePage()
    {
        // Opens the privacy policy page in the system browser.
        Application.OpenURL("http://www.gamestudio.example/privacy_policy/tinyfarm_privacy.html");
    }

    private void ToFuWuXieYiPage()
    {
        // Opens the user registration agreement page in the system browser.
        Application.OpenURL("https://gamestudio.example/privacy_policy/tinyfarm_privacy_user_reg.html");
    }

    private void PlayBtnSound()
    {
        dispatcher.Dispatch(FarmEventType.AudioPlayBtnSound);
    }
}
