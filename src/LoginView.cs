/*
 * Login panel whose device and WeChat buttons are gated by an agreement toggle, with links to the
 * service agreement and privacy pages. Init wires the buttons and decides whether to show the
 * first-launch notice, based on a PlayerPrefs key that is written only once the player confirms
 * with the notice toggle on. A sprite found on the popup canvas is shown while the panel is usable
 * and hidden while the notice is up or the panel is paused or hidden. Cancelling the notice a
 * third time quits the application.
 */
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine.Events;
using Object = UnityEngine.Object;

public class LoginView : Panel
{
    public enum EventType
    {
        LoginDevice,
        LoginWechat,
    }

    [SerializeField] private Toggle ConfrimAgreement;
    [SerializeField] private Button _deviceLoginButton;

    [SerializeField] private Button _wechatLoginButton;
    [SerializeField] private Button _fuWuXieYiButton;
    [SerializeField] private Button _yinSiZhengCeButton;

    public const string FirstTimeLoginGame = "LoginView_FirstTimeLoginGame";
    public GameObject FirstLoginPanel;
    public Toggle NoticeToggle;
    public Button FirstLogin_yinSiZhengCeButton;
    public Button FirstLogin_fuWuXieYiButton;
    public Button ConfirmAgreeMentBtn;
    public Button CancelAgreeMentBtn;

    public const string ToYinSiZhengCePage = "LoginView_ToYinSiZhengCePage";
    public const string ToFuWuXieYiPage = "LoginView_ToFuWuXieYiPage";


    public void Init()
    {
        _deviceLoginButton.onClick.AddListener(() =>
        {
            // With the agreement toggle off, no login event is raised and a notice asks the player
            // to agree first.
            if (ConfrimAgreement.isOn)
                eventDispatcher.Dispatch(EventType.LoginDevice);
            else
                FarmLandNotice.ShowNotice(R.strings.login_confrimAgreement, Vector3.zero);
        });
        _wechatLoginButton.onClick.AddListener(() =>
        {
            if (ConfrimAgreement.isOn)
                eventDispatcher.Dispatch(EventType.LoginWechat);
            else
                FarmLandNotice.ShowNotice(R.strings.login_confrimAgreement, Vector3.zero);
        });
        _fuWuXieYiButton.onClick.AddListener(() =>
        {
            // The view only raises the page event; LoginMediator opens the page.
            eventDispatcher.Dispatch(ToFuWuXieYiPage);
            eventDispatcher.Dispatch(AudioType.ButtonSound);
        });

        _yinSiZhengCeButton.onClick.AddListener(() =>
        {
            eventDispatcher.Dispatch(ToYinSiZhengCePage);
            eventDispatcher.Dispatch(AudioType.ButtonSound);
        });

        ConfirmAgreeMentBtn.onClick.AddListener(() =>
        {
            ConfirmFirstLoginNotice();
        });

        CancelAgreeMentBtn.onClick.AddListener(CancelFirstLoginNotice);

        // The sprite may not exist, so each later use is null-checked.
        LoginDownSprite = StrangeIocUtils.GetInstance<PopupMediator>().Canvas.Find("LoginDownSprite");
        if (LoginDownSprite != null)
            LoginDownSprite.gameObject.SetActive(true);
        // The key's presence, not its value, marks that the notice was accepted before.
        if (!PlayerPrefs.HasKey(FirstTimeLoginGame))
        {
            ShowFirstTimeNoticePanel();
            if (LoginDownSprite != null)
                LoginDownSprite.gameObject.SetActive(false);
        }
        else
        {
            FirstLoginPanel.gameObject.SetActive(false);
        }
    }

    public void SetDeviceLoginBtnState(bool state)
    {
        _deviceLoginButton.gameObject.SetActive(true);
    }

    public void SetWechatLoginBtnState(bool state)
    {
        _wechatLoginButton.gameObject.SetActive(false);
    }

    public override void OnPause()
    {
        base.OnPause();
        gameObject.SetActive(false);
        if (LoginDownSprite != null)
            LoginDownSprite.gameObject.SetActive(false);
    }

    public override void OnHide()
    {
        base.OnHide();
        if (LoginDownSprite != null)
            LoginDownSprite.gameObject.SetActive(false);
    }

    private void ShowFirstTimeNoticePanel()
    {
        FirstLoginPanel.gameObject.SetActive(true);
        // These link buttons raise only the page event, with no button sound.
        FirstLogin_yinSiZhengCeButton.onClick.AddListener(() => eventDispatcher.Dispatch(ToYinSiZhengCePage));
        FirstLogin_fuWuXieYiButton.onClick.AddListener(() => eventDispatcher.Dispatch(ToFuWuXieYiPage));
    }

    private void ConfirmFirstLoginNotice()
    {
        // Confirming without ticking the notice toggle leaves the notice open and the key
        // unwritten.
        if (!NoticeToggle.isOn)
        {
            FarmLandNotice.ShowNotice(R.strings.login_firstLoginConfrimAgreement, Vector3.zero);
            return;
        }

        // Once this key is written, later Init calls skip the notice.
        PlayerPrefs.SetInt(FirstTimeLoginGame, 1);
        FirstLoginPanel.gameObject.SetActive(false);
        if (LoginDownSprite != null)
            LoginDownSprite.gameObject.SetActive(true);
    }

    private int quitGameCount = 0;

    private void CancelFirstLoginNotice()
    {
        quitGameCount++;
        // The first two cancels show a warning. The third raises the count to 3, which exceeds 2
        // and calls Application.Quit.
        if (quitGameCount > 2)
        {
            Application.Quit();
            return;
        }

        FarmLandNotice.ShowNotice(R.strings.login_quitGame, Vector3.zero);
    }

    private Transform LoginDownSprite;
}
