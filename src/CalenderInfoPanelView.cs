/*
 * Shows check-in progress and a fixed set of reward slots. Opening the panel dispatches
 * GetCheckInProgress, and the mediator answers with InitPanel, which fills each slot and binds its
 * button. A click dispatches GetReward only for a DaiLingQu reward and otherwise shows the days
 * requirement as a notice; a confirmed claim calls ShowGetRewardSuccessPanel.
 */
using UnityEngine;
using UnityEngine.UI;
public class CalenderInfoPanelView : CashOutUIBaseView
{
    public const string GetCheckInProgress = "CalenderInfoPanelView_GetCheckInProgress";
    public const string GetReward = "CalenderInfoPanelView_GetReward";
    public Text DayCount;
    public Text Info;
    public Image SliderBar;
    public Transform RewardList;
    public Sprite GrayBag,RedBag;

    public GameObject RewardSuccessPanel;
    public Button QuitRewardBtn;
    public Text RewardCount;
    public Text RewardInfo;
    public override void Init()
    {
        base.Init();
        QuitRewardBtn.onClick.AddListener(HideRewardPanel);
    }

    void HideRewardPanel()
    {
        RewardSuccessPanel.gameObject.SetActive(false);
    }

    public override void OpenPanel()
    {
        base.OpenPanel();
        dispatcher.Dispatch(GetCheckInProgress);
        // Hiding the overlay here keeps a success panel left open from an earlier claim from
        // showing when the panel reopens.
        HideRewardPanel();
    }

    public void InitPanel(CalenderInfo info)
    {
        // RewardList must already hold at least allReward.Count children in matching order;
        // GetChild throws past the end, and extra slots keep their previous content.
        for (int i = 0; i < info.allReward.Count; i++)
        {
            //请求签到n天
            RewardList.GetChild(i).Find("Info").GetComponent<Text>().text = string.Format(R.strings.calender_rewardInfo, info.allReward[i].requireDays);
            //奖励
            RewardList.GetChild(i).Find("Count").GetComponent<Text>().text = string.Format("{0}{1}", info.allReward[i].rewardCount, R.strings.common_yuan);
            //是否已领取判断
            CalenderInfo.SingleReward rew = info.allReward[i];
            Button box = RewardList.GetChild(i).Find("BG").GetComponent<Button>();
            // Slots are reused on every refresh, so old click handlers are cleared before the
            // current state's handler is added.
            box.onClick.RemoveAllListeners();
            // YiLingQu slots get no click handler, so clicking them does nothing.
            if(rew.rewardState == CalenderInfo.SingleReward.RewardState.YiLingQu)
            {
                box.GetComponent<Image>().sprite = GrayBag;
                RewardList.GetChild(i).Find("Info").GetComponent<Text>().text = R.strings.calender_alreadyTakeReward;
            }
            else if(rew.rewardState==CalenderInfo.SingleReward.RewardState.DaiLingQu)
            {
                RewardList.GetChild(i).Find("Info").GetComponent<Text>().text = R.strings.calender_canTakeReward;
                box.GetComponent<Image>().sprite = RedBag;
                box.onClick.AddListener(()=> {
                    SendTakeCashRequest(rew);
                });

            }
            else if(rew.rewardState == CalenderInfo.SingleReward.RewardState.WeiManZu)
            {
                box.GetComponent<Image>().sprite = RedBag;
                box.onClick.AddListener(() => {
                    SendTakeCashRequest(rew);
                });
            }
        }
        //进度
        DayCount.text = info.checkInDayCount.ToString();
        //进度条
        Info.text = string.Format(R.strings.calender_checkInProgress, info.globalSpeedUpUseCount, info.globalSpeedUpRequirment);
        // Float division: 3 of 10 fills 0.3 of the bar; a requirement of 0 gives Infinity or NaN
        // instead of throwing.
        SliderBar.fillAmount = (float)info.globalSpeedUpUseCount / (float)info.globalSpeedUpRequirment;
    }

    void SendTakeCashRequest(CalenderInfo.SingleReward reward)
    {
        //可以领时
        if(reward.rewardState==CalenderInfo.SingleReward.RewardState.DaiLingQu)
        {
            dispatcher.Dispatch(GetReward, reward);
        }
        else
        {
            FarmLandNotice.ShowNotice(string.Format(R.strings.calender_takeRewardRequire,reward.requireDays), Vector3.zero);
        }
    }

    public void ShowGetRewardSuccessPanel(CalenderInfo.SingleReward rewardClass)
    {
        RewardSuccessPanel.gameObject.SetActive(true);
        RewardCount.text = rewardClass.rewardCount.ToString();
        // RewardInfo is shown only when noTrueCount is true, which the handler sets for entries
        // whose noAudit is not 1.
        RewardInfo.gameObject.SetActive(rewardClass.noTrueCount);
    }
}
