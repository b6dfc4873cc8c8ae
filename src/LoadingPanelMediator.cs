/*
 * Drives the hall loading bar: each global progress event names one load step, and that step's
 * registered fraction is added once to a running total that the view animates. Opening the panel
 * clears the totals and starts the view, and progress events before that are ignored. The step
 * flagged for next-step events triggers two follow-up global events, and once the view reports the
 * bar full, the mediator announces loading complete and hides itself shortly after.
 */
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

public class LoadingPanelMediator : EventMediator
{
    private List<string> loadComplete = new List<string>();

    /// <summary>
    /// Steps already counted since the last reset; a repeated event for the same step is ignored so
    /// its fraction is never added twice.
    /// </summary>
    private HashSet<TinyFarmLoadProgress.ProgressEnum> completeGroup = new HashSet<TinyFarmLoadProgress.ProgressEnum>();
    private Dictionary<TinyFarmLoadProgress.ProgressEnum, TinyFarmLoadProgressDef> taskDic;

    private float loadingProgress;
    private bool dispatchOnce;

    [Inject]
    public LoadingPanelView view { get; set; }

    [Inject]
    public PopupMediator popupMediator { get; set; }

    public override void OnRegister()
    {

        view.Init();

        view.eventDispatcher.AddListener(LoadingPanelView.LoadComplete, LoadComplete);

        dispatcher.AddListener(FarmEventType.HallUpdateLoadingProgress, UpdateLoadingProgress);
        dispatcher.AddListener(FarmEventType.HallOpenLoadingPanel, OpenLoadingPanel);

        InitTaskDic();
    }

    private void InitTaskDic()
    {
        taskDic = new Dictionary<TinyFarmLoadProgress.ProgressEnum, TinyFarmLoadProgressDef>();

        AddTask(TinyFarmLoadProgress.ProgressEnum.HallViewLoadComplete, TinyFarmLoadProgress.HallViewLoadComplete);
        AddTask(TinyFarmLoadProgress.ProgressEnum.PetLoadComplete, TinyFarmLoadProgress.PetLoadComplete);
        AddTask(TinyFarmLoadProgress.ProgressEnum.BtnGroupLoadComplete, TinyFarmLoadProgress.BtnGroupLoadComplete);
        AddTask(TinyFarmLoadProgress.ProgressEnum.GetUserInfoComplete, TinyFarmLoadProgress.GetUserInfoComplete);
        AddTask(TinyFarmLoadProgress.ProgressEnum.GetCarBoxInfoComplete, TinyFarmLoadProgress.GetCarBoxInfoComplete);
        AddTask(TinyFarmLoadProgress.ProgressEnum.GetFarmlandListComplete, TinyFarmLoadProgress.GetFarmlandListComplete);
        AddTask(TinyFarmLoadProgress.ProgressEnum.GetSpeedUpComplete, TinyFarmLoadProgress.GetSpeedUpComplete);
        // 可能没有新手引导，赋予最后进度条
        AddTask(TinyFarmLoadProgress.ProgressEnum.UserEnterGameComplete, 0.2f, true, true);
    }

    private void AddTask(TinyFarmLoadProgress.ProgressEnum type, float progress, bool isRequire = true, bool isNextStep = false)
    {
        TinyFarmLoadProgressDef task = new TinyFarmLoadProgressDef { progressEnum = type, progress = progress, required = isRequire, dispatchNextStepEvent = isNextStep };
        taskDic.Add(task.progressEnum, task);
    }

    private void LoadComplete()
    {
        dispatcher.Dispatch(FarmEventType.HallLoadingComplete);
        // Invoke finds HidePanel by its name string after 0.1 s, so renaming that method stops the
        // panel from hiding.
        Invoke("HidePanel", 0.1f);
    }

    private void OpenLoadingPanel()
    {
        if (popupMediator.Canvas != null && popupMediator.Canvas.Find("UIRoot/PreLoadBG") != null)
        {
            popupMediator.Canvas.Find("UIRoot/PreLoadBG").gameObject.SetActive(false);
        }

        ResetData();

        view.ShowLoadingPanel();
    }

    private void UpdateLoadingProgress(IEvent data)
    {
        // Events arriving before ShowLoadingPanel, or after the bar has completed, are dropped
        // because the view's start flag is false then.
        if (!view.ReturnStartLoad())
        {
            return;
        }

        // The payload must be a ProgressEnum registered in InitTaskDic; any other type fails the
        // cast and an unregistered step throws on the dictionary lookup.
        TinyFarmLoadProgress.ProgressEnum type = (TinyFarmLoadProgress.ProgressEnum)data.data;

        if (completeGroup.Contains(type))
        {
            return;
        }

        completeGroup.Add(type);

        // E.g. with 0.8 already counted, UserEnterGameComplete adds its 0.2 to reach 1.0, letting
        // the bar fill and the view raise LoadComplete; if the received steps never sum to 1,
        // completion never fires.
        loadingProgress += taskDic[type].progress;

        if (taskDic[type].dispatchNextStepEvent)
        {
            OnLoadingFinished();
        }

        view.SetProgress(loadingProgress);
    }

    private void OnLoadingFinished()
    {
        dispatcher.Dispatch(FarmEventType.SystemGetGfuncInfo);
        dispatcher.Dispatch(FarmEventType.HallLoadScInfoComplete);
    }

    private void ResetData()
    {
        loadComplete.Clear();
        loadingProgress = 0;
        completeGroup.Clear();
    }

    private void HidePanel()
    {
        if (view.LoginDownSprite != null)
        {
            view.LoginDownSprite.gameObject.SetActive(false);
        }
        gameObject.SetActive(false);
    }

}
