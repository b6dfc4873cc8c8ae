/*
 * Drives the tutorial panel from farm events. Updates for plot 1 move the view to the matching
 * guide step, a special grow-complete tag jumps to step 4, and guide steps chosen in the view are
 * forwarded as guide-step events. A flag set by the view gates the harvest step, so that step
 * fires once per arming.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

public class GuidePanelMediator : EventMediator
{
    [Inject]
    public GuidePanelView view { get; set; }

    private bool StartCheckHarvest = false;

    public override void OnRegister()
    {
        view.Init();
        view.eventDispatcher.AddListener(GuidePanelView.StartHarvestStateCheck, SetCheckState);
        view.eventDispatcher.AddListener(GuidePanelView.SetGuideStep, SetGuideStep);
        view.eventDispatcher.AddListener(AudioType.ButtonSound, PlayBtnSound);
        dispatcher.AddListener(FarmEventType.FarmlandInfoUpdated, OnFarmlandInfoUpdated);
        dispatcher.AddListener(FarmEventType.HallGuidePanelSpecialTag, GrowComplete);
    }

    private void GrowComplete()
    {
        view.GuideStep4();
        // Clears PlantView's static SendGrowFinish flag once step 4 is shown.
        PlantView.SendGrowFinish = false;
    }

    private void PlayBtnSound()
    {
        dispatcher.Dispatch(FarmEventType.AudioPlayBtnSound);
    }

    private void OnFarmlandInfoUpdated(IEvent data)
    {
        Farmland farmlandInfo = (Farmland)data.data;

        // Only plot 1 drives the guide; updates for any other plot are ignored.
        if (farmlandInfo.id != 1)
            return;

        // stateCode 3 shows step 3 and stateCode 6 shows step 4. stateCode 2 shows step 5, but
        // only once after SetCheckState has run.
        if (farmlandInfo.stateCode == (int)FarmlandState.HEALTHY_WORKING)
        {
            view.GuideStep3();
        }
        else if (farmlandInfo.stateCode == (int)FarmlandState.WORK_DONE)
        {
            view.GuideStep4();
        }
        else if (farmlandInfo.stateCode == (int)FarmlandState.IDLE && StartCheckHarvest)
        {
            view.GuideStep5();
            StartCheckHarvest = false;
        }
    }

    private void SetGuideStep(IEvent data)
    {
        // The view's payload must be a boxed int; it is passed on unchanged.
        int step = (int)data.data;
        dispatcher.Dispatch(FarmEventType.GuideSetGuideStep, step);
    }

    private void SetCheckState()
    {
        // Cleared again by the stateCode 2 update on plot 1 that calls GuideStep5.
        StartCheckHarvest = true;
    }

    private void OnDestroy()
    {
        // Unhooks the two context listeners, so a destroyed panel no longer reacts to plot updates
        // or the grow tag.
        dispatcher.RemoveListener(FarmEventType.FarmlandInfoUpdated, OnFarmlandInfoUpdated);
        dispatcher.RemoveListener(FarmEventType.HallGuidePanelSpecialTag, GrowComplete);
    }
}
