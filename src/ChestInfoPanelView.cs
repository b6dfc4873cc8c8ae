/*
 * Chest info panel with two states. ShowPanel shows the info part with the remaining chest count,
 * and ShowRewardPanel swaps it for the reward part once a reward arrives. Button clicks go out as
 * dispatcher events for the mediator. Closing the reward part also sends hall events to stop and
 * restart chest refreshing before the panel hides.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ChestInfoPanelView : TinyFarmInfoPanelBaseView
{
    public GameObject InfoPanel;
    public const string GetRewardRequest = "ChestInfoPanelView_GetRewardRequest";

    public Button GetRewardBtn;

    public Transform Reward1;
    public Transform Reward2;

    public GameObject RewardPanel;
    public Button QuitRewardPanelBtn;
    public Image ItemImage;
    public Text ItemInfo;
    public Text RemianChestCount;

    public override void Init()
    {
        base.Init();
        GetRewardBtn.onClick.AddListener(SendGetRewardRequest);
        QuitRewardPanelBtn.onClick.AddListener(QuitChestPanel);
    }

    public void ShowPanel()
    {
        base.Show(true);
        InfoPanel.gameObject.SetActive(true);
        RemianChestCount.text = string.Format(R.strings.chest_chestRemainCount, playerManager.player.chestRemainCount);
        // Hides any reward part left over from an earlier open, so the panel reopens in its info
        // state.
        RewardPanel.gameObject.SetActive(false);
    }

    private void SendGetRewardRequest()
    {
        dispatcher.Dispatch(AudioType.ButtonSound);
        dispatcher.Dispatch(GetRewardRequest);
    }

    public override void HidePanel()
    {
        base.HidePanel();
        // Every hide, whichever path leads here, asks the hall to restart chest refreshing.
        contextDispatcher.Dispatch(FarmEventType.HallRestartChestFresh);
    }

    public void ShowRewardPanel(string info, string spritePath)
    {
        RewardPanel.gameObject.SetActive(true);
        InfoPanel.gameObject.SetActive(false);
        ItemInfo.text = info;
        ItemImage.sprite = Resources.Load<Sprite>(spritePath);
        ItemImage.SetNativeSize();
    }

    private void QuitChestPanel()
    {
        contextDispatcher.Dispatch(FarmEventType.HallStopTotalChest);
        contextDispatcher.Dispatch(FarmEventType.HallRestartChestFresh);
        dispatcher.Dispatch(AudioType.ButtonSound);
        RewardPanel.gameObject.SetActive(false);
        HidePanel();
    }
}
