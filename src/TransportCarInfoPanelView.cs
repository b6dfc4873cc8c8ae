/*
 * Transport-car panel view that switches between an info section and a reward section. The
 * get-reward button sends a sound event and then GetRewardRequest on the view dispatcher, and
 * ShowRewardPanel later swaps to the reward section with the given text and sprite. Both closing
 * paths dispatch HallStartTransportCarFresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class TransportCarInfoPanelView : TinyFarmInfoPanelBaseView
{

    public const string GetRewardRequest = "TransportCarInfoPanelView_GetRewardRequest";

    public Button GetRewardBtn;
    public GameObject InfoPanel;

    public Transform Reward1;
    public Transform Reward2;
    public GameObject RewardPanel;
    public Button QuitRewardPanelBtn;
    public Image ItemImage;
    public Text ItemInfo;


    public override void Init()
    {
        base.Init();
        GetRewardBtn.onClick.AddListener(SendGetRewardRequest);
        QuitRewardPanelBtn.onClick.AddListener(QuitChestPanel);
    }

    public override void HidePanel()
    {
        base.HidePanel();
        contextDispatcher.Dispatch(FarmEventType.HallStartTransportCarFresh);
    }

    public void ShowPanel()
    {
        base.Show();
        InfoPanel.gameObject.SetActive(true);
        RewardPanel.gameObject.SetActive(false);
    }

    private void SendGetRewardRequest()
    {
        // 音效
        dispatcher.Dispatch(AudioType.ButtonSound);
        dispatcher.Dispatch(GetRewardRequest);
    }

    public void ShowRewardPanel(string info, string spritePath)
    {

        RewardPanel.gameObject.SetActive(true);
        InfoPanel.gameObject.SetActive(false);
        ItemInfo.text = info;
        // An unmatched path makes Resources.Load return null, leaving the image without a sprite.
        ItemImage.sprite = Resources.Load<Sprite>(spritePath);
        ItemImage.SetNativeSize();

    }

    private void QuitChestPanel()
    {
        RewardPanel.gameObject.SetActive(false);
        contextDispatcher.Dispatch(FarmEventType.HallStartTransportCarFresh);
        // This calls base.HidePanel rather than the override, so the refresh event dispatched just
        // above is sent once, not twice.
        base.HidePanel();
    }

}
