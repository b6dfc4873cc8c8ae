/*
 * Mediates the hall button bar. It turns TinyFarmBtnView's click events into panel openings or
 * context events, and updates the view from context events. Clicks arrive as string keys on the
 * view's dispatcher, while player info, harvest animations, loading completion, steal records and
 * daily quest progress arrive on the context dispatcher. When hall loading completes, it sets
 * button and audio state, reports the button group as loaded and requests daily quest progress;
 * the reply drives the completed-quest badge.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class TinyFarmBtnMediator : EventMediator
{
    /// <summary>
    /// Stays true until the first player info update; only that update writes the cached music flag
    /// and starts background music.
    /// </summary>
    private bool InitOnce = true;

    [Inject]
    public TinyFarmBtnView view { get; set; }

    [Inject]
    public PopupMediator popupMediator { get; set; }

    [Inject]
    public FarmlandManager farmlandManager { get; set; }

    [Inject]
    public PlayerManager playerManager { get; set; }

    [Inject]
    public GameDefManager gameDefManager { get; set; }

    public override void OnRegister()
    {
        // Init attaches the button onClick handlers that raise the view events listened for below.
        view.Init();
        view.dispatcher.AddListener(view.ClickDailyQuestEvent, ClickDailyQuestEvent);
        view.dispatcher.AddListener(view.ClickInviteFirendEvent, ClickInviteFirendEvent);
        view.dispatcher.AddListener(view.ClickFertilizerEvent, ClickFertilizerEvent);
        view.dispatcher.AddListener(view.ClickCalenderEvent, ClickCalenderEvent);
        view.dispatcher.AddListener(view.ClickIconEvent, ClickIconEvent);
        view.dispatcher.AddListener(view.ClickTouCaiEvent, ClickTouCaiEvent);
        view.dispatcher.AddListener(view.ClickSellPlantEvent, ClickSellPlantEvent);

        view.dispatcher.AddListener(AudioType.ButtonSound, PlayBtnSound);
        view.dispatcher.AddListener(view.ChangeMusicStateEvent, ChangeBGMState);

        dispatcher.AddListener(FarmEventType.PlayerInfoUpdated, OnPlayerInfoUpdated);
        dispatcher.AddListener(FarmEventType.FarmPlayHarvestrAnimation, PlayHarvestrAnimation);
        dispatcher.AddListener(FarmEventType.HallLoadScInfoComplete, HallLoadingComplete);

        dispatcher.AddListener(FarmEventType.StealGetNewRecord, StealGetNewRecord);

        dispatcher.AddListener(FarmEventType.DailyQuestGetProgressSuccess, CheckCompleteDailyQuest);
    }

    private void ChangeBGMState(IEvent data)
    {
        // Reads the music state after it has been updated: the view dispatches this event after
        // redrawing the toggle, both at hall load and on each toggle.
        if (!playerManager.GetMusicState())
        {
            dispatcher.Dispatch(FarmEventType.AudioStopBGM);
        }
        else
        {
            dispatcher.Dispatch(FarmEventType.AudioPlayBGM);
        }
    }

    private void PlayBtnSound()
    {
        dispatcher.Dispatch(FarmEventType.AudioPlayBtnSound);
    }

    private void ClickDailyQuestEvent()
    {
        dispatcher.Dispatch(FarmEventType.HallOpenDailyRequsetPanel);
    }

    private void ClickInviteFirendEvent()
    {
        popupMediator.OpenPanel(PanelKeys.LotteryPanel);
    }

    private void ClickFertilizerEvent()
    {
        dispatcher.Dispatch(FarmEventType.HallOpenFertilizerPanel);
    }

    private void ClickCalenderEvent()
    {
        dispatcher.Dispatch(FarmEventType.HallOpenCalendarPanel);
    }

    private void ClickIconEvent()
    {
        dispatcher.Dispatch(FarmEventType.HallOpenUserInfoPanel);
    }

    private void ClickTouCaiEvent()
    {
        if (playerManager.GetStealState())
        {
            popupMediator.OpenPanel(PanelKeys.StealPanel);
            // Hides the TouCai button's first child, which StealGetNewRecord shows again when a
            // new record arrives.
            view.TouCai.transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            var requireOrderCount = gameDefManager.gameOptions.UnlockStealRequireOrderCount;
            // A required order count of 0 or less leaves the order clause empty. With 3,
            // hall_stealLockStep1 is filled with 3, and that text becomes {0} of
            // hall_stealLockStep2, with the land count as {1}.
            var orderCondition = requireOrderCount > 0 ? string.Format(R.strings.hall_stealLockStep1, requireOrderCount) : "";
            FarmLandNotice.ShowNotice(string.Format(R.strings.hall_stealLockStep2, orderCondition, gameDefManager.gameOptions.UnlockStealRequireLandCount), Vector3.zero, null);
        }
    }

    private void ClickSellPlantEvent()
    {
        dispatcher.Dispatch(FarmEventType.HallOpenOrderFormInfoPanel);
    }

    private void HallLoadingComplete()
    {
        Debug.LogWarning("检查红包开关对应按钮状态");
        view.SetBtnState();
        Debug.LogWarning("设置声音开关");
        view.SetAudioState();
        // Reports the button group stage to the loading progress before requesting daily quest
        // progress.
        dispatcher.Dispatch(FarmEventType.HallUpdateLoadingProgress, TinyFarmLoadProgress.ProgressEnum.BtnGroupLoadComplete);
        dispatcher.Dispatch(FarmEventType.DailyQuestGetProgressRequest);
    }

    private void PlayHarvestrAnimation(IEvent data)
    {
        PlantView plant = (PlantView)data.data;
        plant.farmland.plantImagePath = farmlandManager.GetPlantSprite(plant.farmland.id);
        view.PlayHarvestrAnimation(plant);
    }

    private void OnPlayerInfoUpdated(IEvent payload)
    {
        Player player = (Player)payload.data;
        view.player = player;

        // Later updates only refresh the view; the server music flag is copied to PlayerPrefs
        // once, so later local toggles are not overwritten by it.
        if (InitOnce)
        {
            InitOnce = false;
            PlayerPrefs.SetInt(PlayerManager.AudioLocalCache, player.musicState ? 1 : 0);
            dispatcher.Dispatch(FarmEventType.AudioPlayBGM);
        }
    }

    private void CheckCompleteDailyQuest(IEvent data)
    {
        var allQuest = (System.Collections.Generic.List<DailyQuestClass>)data.data;
        // Counts quests in the pass state: two passed quests show the badge with 2, and none hides
        // it.
        var passCount = allQuest.FindAll(p => (p.questState == (int)QuestState.pass)).Count;
        if (passCount > 0)
        {
            view.CompleteDailyQuestCount.SetActive(true);
            // Expects a child named Count with a Text component under the badge object.
            view.CompleteDailyQuestCount.transform.Find("Count").GetComponent<UnityEngine.UI.Text>().text = passCount.ToString();
        }
        else
        {
            view.CompleteDailyQuestCount.SetActive(false);
        }
    }

    private void StealGetNewRecord()
    {
        view.TouCai.transform.GetChild(0).gameObject.SetActive(true);
    }
}
