/*
 * User-info panel view that shows the player's avatar, name, ID and app version. Each of its five
 * main buttons sends a sound event followed by a named click event on the view dispatcher, and the
 * mediator acts on those. The log-out confirmation's cancel and confirm buttons are handled here,
 * and the avatar is downloaded by a WWW coroutine and swapped in only on success.
 */
using System.Collections;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UserInfoPanelView : TinyFarmInfoPanelBaseView
{

    [HideInInspector]
    public string ClickYongHuXieYiEvent = "UserInfoPanelView_ClickYongHuXieYiEvent";
    [HideInInspector]
    public string ClickYinSiZhengCeEvent = "UserInfoPanelView_ClickYinSiZhengCeEvent";
    [HideInInspector]
    public string ClickZhuXiaoZhangHuEvent = "UserInfoPanelView_ClickZhuXiaoZhuangHuEvent";
    [HideInInspector]
    public string ClickQuitLoginEvent = "UserInfoPanelView_ClickQuitLoginEvent";
    [HideInInspector]
    public string ClickZhuXiaoXieYiEvent = "UserInfoPanelView_ClickZhuXiaoXieYiEvent";

    public Button YongHuXieYi;
    public Button YinSiZhengCe;
    public Button ZhuXiaoZhangHu;
    public Button ZhuXiaoXieYiBtn;
    public Button QuitLogin;

    public Image Icon;
    public Text NameText;
    public GameObject LogOutPanel;
    public Button LogOutCancelBtn;
    public Button LogOutConfrimBtn;
    public Toggle LogOutToggle;

    public Text ID;
    public Text Version;

    public override void Init()
    {
        base.Init();
        YongHuXieYi.onClick.AddListener(OnClickYongHuXieYi);
        YinSiZhengCe.onClick.AddListener(OnClickYinSiZhengCe);
        ZhuXiaoZhangHu.onClick.AddListener(OnClickZhuXiaoZhangHu);
        QuitLogin.onClick.AddListener(OnClickQuitLogin);
        ZhuXiaoXieYiBtn.onClick.AddListener(OnClickZhuXiaoXieYi);
        LogOutCancelBtn.onClick.AddListener(HideLogOutPanel);
        LogOutConfrimBtn.onClick.AddListener(ZhuXiaoRequest);
    }

    private void HideLogOutPanel()
    {
        LogOutPanel.gameObject.SetActive(false);
    }

    private void SetImageUrl(string imageUrl)
    {
        // Unity cannot start a coroutine on an inactive GameObject, so while the panel is hidden
        // the download is skipped and Icon keeps its previous sprite.
        if (!gameObject.activeSelf)
        {
            return;
        }
        StartCoroutine(LoadImage(imageUrl));
    }
    IEnumerator LoadImage(string imageUrl)
    {
        WWW www = new WWW(imageUrl);
        yield return www;
        // On any download error the old sprite stays; Dispose runs in both cases to release the
        // request.
        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            Texture2D texture = www.texture;
            // The sprite covers the whole texture with a centered pivot, e.g. a 128x128 image
            // gives a 0..128 rect with pivot (0.5, 0.5).
            Sprite newSprite = Sprite.Create(texture, new Rect(0f, 0f, (float)texture.width, (float)texture.height), new Vector2(0.5f, 0.5f));
            Icon.sprite = newSprite;
        }
        www.Dispose();
    }

    public void ShowPanel()
    {
        OnShow();
        SetImageUrl(playerManager.player.imageUrl);
        NameText.text = playerManager.player.nickname;
        // E.g. an id of 1024 renders as ID:1024; the version string passes Application.version as
        // format argument 0.
        ID.text = string.Format("ID:{0}", playerManager.player.id);
        Version.text = string.Format(R.strings.userInfo_version, Application.version);
        // The confirmation panel is closed on every show, so it never carries over from a previous
        // visit.
        LogOutPanel.gameObject.SetActive(false);
    }
    private void OnClickYongHuXieYi()
    {
        // The sound event goes first, then the click event; every click handler below keeps this
        // order.
        eventDispatcher.Dispatch(AudioType.ButtonSound);
        eventDispatcher.Dispatch(ClickYongHuXieYiEvent);

    }

    private void OnClickZhuXiaoXieYi()
    {
        eventDispatcher.Dispatch(AudioType.ButtonSound);
        eventDispatcher.Dispatch(ClickZhuXiaoXieYiEvent);
    }

    private void OnClickYinSiZhengCe()
    {
        eventDispatcher.Dispatch(AudioType.ButtonSound);
        eventDispatcher.Dispatch(ClickYinSiZhengCeEvent);
    }

    private void OnClickZhuXiaoZhangHu()
    {
        eventDispatcher.Dispatch(AudioType.ButtonSound);
        eventDispatcher.Dispatch(ClickZhuXiaoZhangHuEvent);
    }

    private void OnClickQuitLogin()
    {
        eventDispatcher.Dispatch(AudioType.ButtonSound);
        eventDispatcher.Dispatch(ClickQuitLoginEvent);
    }

    public void ShowLogOutPanel()
    {
        LogOutPanel.gameObject.SetActive(true);
    }

    private void ZhuXiaoRequest()
    {
        if (LogOutToggle.isOn)
        {
            LogOutPanel.gameObject.SetActive(false);
            Debug.LogWarning("注销账户---->TODO");
        }
        else
        {
            // With LogOutToggle unchecked, a notice appears at the origin and the confirmation
            // panel stays open.
            FarmLandNotice.ShowNotice(R.strings.hall_userPanelZhuXiaoNotice, Vector3.zero, null);
        }
    }

}
