/*
 * Connects the user-info panel's click events to actions: logging out, opening external pages with
 * Application.OpenURL, and showing the account log-out confirmation. Each button click also
 * arrives as a sound event, which is forwarded to the global audio event.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

public class UserInfoPanelMediator : EventMediator
{
    [Inject]
    public UserInfoPanelView view { get; set; }

    [Inject]
    public PopupMediator popupMediator { get; set; }

    [Inject]
    public AccountManager accountManager { get; set; }

    [Inject]
    public SystemManager systemManager { get; set; }

    public override void OnRegister()
    {
        view.Init();
        // Listeners are keyed by the view instance's string fields, the same ones the view
        // dispatches, so the event names stay in step.
        view.eventDispatcher.AddListener(view.ClickQuitLoginEvent, QuitLogin);
        view.eventDispatcher.AddListener(view.ClickYinSiZhengCeEvent, ToYinSiZhengCe);
        view.eventDispatcher.AddListener(view.ClickYongHuXieYiEvent, ToYongHuXieYi);
        view.eventDispatcher.AddListener(view.ClickZhuXiaoZhangHuEvent, ToZhuXiaoZhangHu);
        view.eventDispatcher.AddListener(view.ClickZhuXiaoXieYiEvent, ToZhuXiaoXieYi);
        view.eventDispatcher.AddListener(AudioType.ButtonSound, PlayBtnSound);
    }

    private void PlayBtnSound()
    {
        dispatcher.Dispatch(FarmEventType.AudioPlayBtnSound);
    }


    private void QuitLogin()
    {
        dispatcher.Dispatch(FarmEventType.AccountLogoutRequest);
        view.Hide();
    }

    private void ToYinSiZhengCe()
    {
        Application.OpenURL("http://www.studio.example/privacy_policy/tinyfarm_privacy.html");
    }
    private void ToYongHuXieYi()
    {
        Application.OpenURL("https://studio.example/privacy_policy/tinyfarm_privacy_user_reg.html");
    }

    private void ToZhuXiaoZhangHu()
    {
        // This only opens the confirmation panel; its confirm and cancel buttons are handled
        // inside the view.
        view.ShowLogOutPanel();
    }

    private void ToZhuXiaoXieYi()
    {
        Application.OpenURL("https://studio.example/privacy_policy/tinyfarm_privacy_user_delete.html");
    }
}
