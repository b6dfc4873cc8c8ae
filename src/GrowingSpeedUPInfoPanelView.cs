/*
 * Single-plot speed-up panel. Init sets the fixed duration text, ShowPanel stores the target plot
 * and refreshes the remaining count, and the confirm button sends that plot to the mediator.
 */
using UnityEngine;
using UnityEngine.UI;

public class GrowingSpeedUPInfoPanelView : TinyFarmInfoPanelBaseView
{

    public const string SpeedUpRequestEvent = "GrowingSpeedUPInfoPanelView_SpeedUpRequestEvent";
    public Text SpeedUPInfo;
    public Button ConfrimSpeedUpBtn;
    public Text RemainCount;

    [Inject]
    public GameDefManager defManager { get; set; }

    public override void Init()
    {
        base.Init();
        ConfrimSpeedUpBtn.onClick.AddListener(SpeedUpRequest);
        SpeedUPInfo.text = string.Format(R.strings.speedUp_speedUpInfo,
            defManager.gameOptions.SingleSpeedUpTime / 60);
    }

    public void ShowPanel(Farmland speedUpFarmland)
    {
        mFarmland = speedUpFarmland;
        // The count is read on each open, so it tracks uses made since the last one.
        RemainCount.text = string.Format(R.strings.speedUp_speedUpCount, playerManager.player.singleEnergyRemain);
        base.Show(true);
    }

    private void SpeedUpRequest()
    {
        dispatcher.Dispatch(AudioType.ButtonSound);
        // Without a stored plot, the click plays only its sound.
        if (mFarmland == null)
        {
            return;
        }
        dispatcher.Dispatch(SpeedUpRequestEvent, mFarmland);
    }
}
