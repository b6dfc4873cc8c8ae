/*
 * Drives one farmland tile's display and input from a Farmland record. SetData and OnDataChanged
 * copy the record's remaining times into local countdowns. They also set the notice, ground
 * sprite, button and panels according to stateCode. OnTimeFunction, run on the mediator's
 * one-second tick, counts down, writes the times back and moves HEALTHY_WORKING to WORK_DONE or
 * WEAK_WORKING to TROUBLED at zero. ClickBtnAction turns a tap into an event carrying a target
 * state or the record. Init must run before taps register, and farmland must be set before ticks,
 * taps or SetData.
 */
using System;
using UnityEngine;
using strange.extensions.mediation.impl;
using UnityEngine.UI;
using strange.extensions.dispatcher.eventdispatcher.api;

public class PlantView : View
{
    /// <summary>
    /// These are instance fields rather than constants, so listeners read them through a view
    /// instance.
    /// </summary>
    internal string OnPlantStateChangeEvent = "PlantView_OnPlantStateChangeEvent";
    internal string GrowingSpeedUpRequestEvent = "PlantView_GrowingSpeedUpRequestEvent";

    internal string ResetTimeLimit = "PlantView_ResetTimeLimit";
    internal string RemoveTimeLimit = "PlantView_RemoveTimeLimit";

    /// <summary>
    /// Static, so one flag covers every tile: when true, any tile whose countdown finishes a
    /// healthy crop dispatches GrowComplete.
    /// </summary>
    public static bool SendGrowFinish = false;
    public const string HarvestSuccessAnimation = "PlantView_HarvestSuccessAnimation";
    public const string FreshNextLandState = "PlantView_FreshNextLandState";
    public const string GrowComplete = "PlantView_GrowComplete";
    public const string PlayPlantSound = "PlantView_PlayPlantSound";
    public const string PlayHarvestSound = "PlantView_PlayHarvestSound";
    public const string PlayBuildEffect = "PlantView_PlayBuildEffect";

    [Inject]
    public IEventDispatcher dispatcher { get; set; }

    [SerializeField]
    int _farmlandDefId;

    public Button ClickBtn;

    /// <summary>
    /// Local countdowns in seconds, loaded from the record in OnDataChanged and written back while
    /// the land is working.
    /// </summary>
    private double _harvestRemainTime = -1;
    private float _stateRemainTime;

    public Text RemainTimeText;//剩余成熟或状态时间
    public GameObject PlantNotice;//植物提示
    public GameObject SpreadManureNotice;//施肥提示
    public GameObject LockedNotice;//解锁提示 显示价格
    public GameObject HarvestNotice;//收获提示
    public GameObject SickNotice;//患病提示
    public Transform RemainTimePar;//剩余时间父级
    public Transform PlantPar;//提高植物父级
    public Image GrowingSliderBar;//生长进度图片组件
    public Sprite BuildBack;
    public Sprite LockBack;
    public Sprite DefaultBack;

    [HideInInspector]
    public GameObject TotalShowNotice;

    public Farmland farmland { get; set; }
    public int farmlandDefId
    {
        get { return _farmlandDefId; }
        set { _farmlandDefId = value; }
    }
    public virtual void Init()
    {
        ClickBtn.onClick.AddListener(ClickBtnAction);
    }

    //1秒倒计时
    public virtual void OnTimeFunction()
    {
        // Both counters drop by one on every tick, even when the land is not working, and are
        // clamped at 0.
        _harvestRemainTime--;
        _stateRemainTime--;
        if (_harvestRemainTime <= 0)
        {
            _harvestRemainTime = 0;
        }
        if (_stateRemainTime <= 0)
        {
            _stateRemainTime = 0;
        }
        // A land whose record is not working stops here, so its record and display stay unchanged.
        if(!farmland.isWorking)
        {
            return;
        }
        // Writes the counts back so the reload in OnDataChanged keeps them. For example, a state
        // time of 1.5 becomes 0.5, then -0.5 is clamped to 0, which triggers the switch below.
        farmland.remainingStateTime = _stateRemainTime;
        farmland.remainingTimeCost = _harvestRemainTime;
        if (_stateRemainTime <= 0)
        {
            if (farmland.stateCode == (int)FarmlandState.HEALTHY_WORKING)
            {
                farmland.stateCode = (int)FarmlandState.WORK_DONE;

                if(SendGrowFinish)
                {
                    dispatcher.Dispatch(GrowComplete);
                }
                 
            }
            else if (farmland.stateCode == (int)FarmlandState.WEAK_WORKING)
            {
                farmland.stateCode = (int)FarmlandState.TROUBLED;
            }
            else
            {
                // Any other state reaching zero changes nothing and skips the redraw.
                return;
            }
            // Redraws for the new state, reloading the counters from the record just written.
            OnDataChanged();
        }
        else
        {
            // Still counting: only the bar and the time text change.
            UpdateProgressBar();
            UpdateRemainTimeText();
        }
    } 

    /// <summary>
    /// 更新地块信息
    /// </summary>
    /// <param name="data"></param>
    public void SetData(Farmland data)
    {
        // Compares old and new state before farmland is replaced, so WORK_DONE to IDLE counts as a
        // harvest, LOCKED to IDLE as an unlock and IDLE to growing as planting.
        if (farmland.stateCode == (int)FarmlandState.IDLE && data.isWorking)
        {
            dispatcher.Dispatch(PlayPlantSound);
        }
        if (farmland.stateCode == (int)FarmlandState.WORK_DONE && data.stateCode == (int)FarmlandState.IDLE)
        {
            dispatcher.Dispatch(HarvestSuccessAnimation);
            dispatcher.Dispatch(PlayHarvestSound);
        }
        if (farmland.stateCode == (int)FarmlandState.LOCKED && data.stateCode == (int)FarmlandState.IDLE)
        {
            dispatcher.Dispatch(FreshNextLandState);
            dispatcher.Dispatch(PlayBuildEffect);
            // Stores this land's id under that key; farmland still holds the old record at this
            // point.
            PlayerPrefs.SetInt(HallConst.UnlockFarmLandCount, farmland.id);
        }
        // The record is replaced only after the comparisons above, then redrawn.
        farmland = data;
        OnDataChanged();
    }

    /// <summary>
    /// 状态变化时初始化页面
    /// </summary>
    private void OnDataChanged()
    {
        // Codes above LOCKED get the built ground and LOCKED gets the locked ground; any lower
        // code keeps whatever sprite is showing.
        if(farmland.stateCode > (int)FarmlandState.LOCKED)
        {
            SetBuildEarthSprite();
        }
        else if(farmland.stateCode == (int)FarmlandState.LOCKED)
        {
            SetLoclEarthSprite();
        }
        // Reloads the countdowns from the record on every redraw.
        _stateRemainTime = farmland.remainingStateTime;
        _harvestRemainTime = farmland.remainingTimeCost;
        UpdateProgressBar();
        UpdateRemainTimeText();
        switch ((FarmlandState)farmland.stateCode)
        {
            case FarmlandState.IDLE://空闲状态
                NoticeChange(PlantNotice);
                PlantPar.gameObject.SetActive(true);
                ClickBtn.enabled = true;
                break;
            case FarmlandState.HEALTHY_WORKING:
                NoticeChange(SpreadManureNotice);
                PlantPar.gameObject.SetActive(true);
                RemainTimePar.gameObject.SetActive(true);
                // Overrides the bar from the record: a total of 100 with 40 remaining gives 0.6,
                // and an untouched crop whose remaining time equals its total starts at 0.
                if (farmland.remainingTimeCost != farmland.totalTimeCost)
                {
                    GrowingSliderBar.fillAmount = (float)(farmland.totalTimeCost- farmland.remainingTimeCost)/ (float)farmland.totalTimeCost;
                }
                else
                {
                    ResetSliderBarAndRemainTime();
                }
                break;
            case FarmlandState.WEAK_WORKING:
                NoticeChange(SpreadManureNotice);
                RemainTimePar.gameObject.SetActive(true);
                PlantPar.gameObject.SetActive(true);
                break;
            case FarmlandState.TROUBLED:
                NoticeChange(SickNotice);
                RemainTimePar.gameObject.SetActive(false);
                PlantPar.gameObject.SetActive(true);
                break;
            case FarmlandState.WORK_DONE:
                NoticeChange(HarvestNotice);
                PlantPar.gameObject.SetActive(true);
                RemainTimePar.gameObject.SetActive(false);
                break;
            // NONE hides both panels and disables the button but calls no NoticeChange, so the
            // current notice stays as it was.
            case FarmlandState.NONE:
                ClickBtn.enabled = false;
                PlantPar.gameObject.SetActive(false);
                RemainTimePar.gameObject.SetActive(false);
                break;
            case FarmlandState.LOCKED:
                NoticeChange(LockedNotice);
                ClickBtn.enabled = true;
                SetUnlockTest();
                break;
        }
    }

    /// <summary>
    /// 更新地块成长
    /// </summary>
    private void UpdateProgressBar()
    {
        float percent = 0;

        // A total at or below 0.01 leaves percent at 0, which draws a full bar; otherwise a total
        // of 100 with 25 left gives a fill of 0.75.
        if (farmland.totalTimeCost > 0.01f)
        {
            percent = (float)_harvestRemainTime / (float)farmland.totalTimeCost;
        }

        if (GrowingSliderBar != null)
        {
            GrowingSliderBar.fillAmount = 1.0f - percent;
        }
    }

    /// <summary>
    /// 更新剩余时间
    /// </summary>
    private void UpdateRemainTimeText()
    {
        if (RemainTimeText != null)
        {
            RemainTimeText.text = FormatRemainTimeText(_harvestRemainTime);
        }
    }

    /// <summary>
    /// 设置剩余时间显示
    /// </summary>
    /// <param name="remainingTime"></param>
    private void SetRemainTimeText(double remainingTime)
    {
        // Unlike UpdateRemainTimeText, this assumes RemainTimeText is set.
        RemainTimeText.text = FormatRemainTimeText(remainingTime);
    }
    private string FormatRemainTimeText(double remainingTime)
    {
        TimeSpan timeSpan = TimeSpan.FromSeconds(remainingTime);
        string rString = "00:00:00";
        // Zero or negative time shows 00:00:00. The hours are counted in full, so 90000 s reads
        // 25:00:00.
        if (remainingTime > 0)
        {
            rString = ((int)timeSpan.TotalHours).ToString("00") + timeSpan.ToString(@"\:mm\:ss");
        }
        return rString;
    }

    public virtual void NoticeChange(GameObject notice)
    {
        // Keeps one notice visible through this path: the previous one is hidden before the new
        // one becomes current.
        if (TotalShowNotice != null)
        {
            TotalShowNotice.SetActive(false);
        }
        TotalShowNotice = notice;
        TotalShowNotice.gameObject.SetActive(true);
    }

    private void ResetSliderBarAndRemainTime()
    {
        // Clears only the fill; the time text is left as drawn.
        GrowingSliderBar.fillAmount = 0;

    }

    /// <summary>
    /// 设置建造图片
    /// </summary>
    private void SetBuildEarthSprite()
    {
        // The ground image lives at child Ground/Ground1, and this method, SetLoclEarthSprite and
        // ResetFarmLand all write it.
        transform.Find("Ground/Ground1").GetComponent<Image>().sprite = BuildBack;
    }
    /// <summary>
    /// 设置未解锁图片
    /// </summary>
    private void SetLoclEarthSprite()
    {
        transform.Find("Ground/Ground1").GetComponent<Image>().sprite = LockBack;
    }
    /// <summary>
    /// 点击事件
    /// </summary>
    public virtual void ClickBtnAction()
    {
        // Maps taps to requests. LOCKED and WORK_DONE both ask for IDLE, and IDLE and TROUBLED
        // both ask for HEALTHY_WORKING; the mediator tells them apart by the current state.
        // Growing lands send the record for a speed-up.
        switch ((FarmlandState)farmland.stateCode)
        {
            case FarmlandState.NONE:
                break;
            case FarmlandState.LOCKED:
                dispatcher.Dispatch(OnPlantStateChangeEvent, FarmlandState.IDLE);
                break;
            case FarmlandState.IDLE:
                dispatcher.Dispatch(OnPlantStateChangeEvent, FarmlandState.HEALTHY_WORKING);
                break;
            case FarmlandState.WORK_DONE:
                dispatcher.Dispatch(OnPlantStateChangeEvent, FarmlandState.IDLE);
                break;
            case FarmlandState.HEALTHY_WORKING:
            case FarmlandState.WEAK_WORKING:
                dispatcher.Dispatch(GrowingSpeedUpRequestEvent, farmland);
                break;
            case FarmlandState.TROUBLED:
                dispatcher.Dispatch(OnPlantStateChangeEvent, FarmlandState.HEALTHY_WORKING);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 设置解锁显示
    /// </summary>
    public void SetUnlockTest()
    {
        // The price is written into the GoldCost child text under LockedNotice.
        LockedNotice.transform.Find("GoldCost").GetComponent<Text>().text = farmland.unlockRequirement.ToString();
    }

    /// <summary>
    /// 重置为初始状态、用于播放解锁特效时重置
    /// </summary>
    public void ResetFarmLand()
    {
        PlantPar.gameObject.SetActive(false);
        RemainTimePar.gameObject.SetActive(false);
        if(TotalShowNotice != null)
        {
            TotalShowNotice.SetActive(false);
        }
        // DefaultBack is set only here; OnDataChanged picks BuildBack or LockBack.
        transform.Find("Ground/Ground1").GetComponent<Image>().sprite = DefaultBack;
        // Sets stateCode to NONE locally only; a later SetData replaces it.
        farmland.stateCode = (int)FarmlandState.NONE;
    }
}
