/*
 * Global speed-up panel. It sets the duration text once in Init and the remaining count on each
 * ShowPanel, and turns a button click into a sound event plus a request event for its mediator.
 */
using UnityEngine.UI;

public class GlobalSpeedUPInfoPanelView : TinyFarmInfoPanelBaseView
{

    public Button GetRewardBtn;
    public Text RemianCount;
    public Text Info;
    public const string GetRewardRequest = "GlobalSpeedUPInfoPanelView_GetRewardRequest";

    [Inject]
    public GameDefManager gameDefManager { get; set; }

    public override void Init()
    {
        base.Init();
        GetRewardBtn.onClick.AddListener(SendGetRewardRequest);
        Info.text = string.Format(R.strings.speedUp_globalSpeedUpInfo, gameDefManager.gameOptions.GlobalSpeedUpTime / 60);
    }

    public void ShowPanel()
    {
        base.Show(true);
        // The count is read on every open, so it reflects uses made since Init.
        RemianCount.text = string.Format(R.strings.speedUp_globalSpeedUpCount, playerManager.player.globalEnergyRemain);
    }

    private void SendGetRewardRequest()
    {
        dispatcher.Dispatch(AudioType.ButtonSound);
        dispatcher.Dispatch(GetRewardRequest);
    }
}
