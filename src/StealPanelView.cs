/*
 * Drives the steal screen. It fills a fixed set of candidate slots from a StealVegeInfo, lists
 * past steal records in reusable scroll content, and shows a result popup. Buttons never act on
 * data themselves: each plays the button sound and dispatches one of the string event names
 * declared below. The public methods InitStealPanel, FreshRecord and ShowStealResult are the entry
 * points that fill the views from data. The result popup is paired with native-ad show and hide
 * events. The new-record badge follows stealingManager.haveNewStealRecord.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StealPanelView : Panel
{
    /// <summary>
    /// Event names dispatched by this panel; listeners must subscribe with exactly these strings.
    /// </summary>
    public const string ShowNativeAD = "StealPanelView_ShowNativeAD";
    public const string HideNativeAD = "StealPanelView_HideNativeAD";
    public const string GetRecordRequest = "StealPanelView_GetRecordRequest";
    public const string GetNewStealList = "StealPanelView_GetNewStealList";
    public const string FreshStealListEvent = "StealPanelView_FreshStealListEvent";
    public const string AddStealCount = "StealPanelView_AddStealCount";
    public const string StealRequest = "StealPanelView_StealRequest";

    [Inject]
    public StealingManager stealingManager { get; set; }

    public GameObject RecordPanel;
    public GameObject ResultPanel;
    public Button QuitStealBtn;
    public Button QuitRecordBtn;
    public Button QuitResultBtn;
    public Button RecordBtn;
    public Button GetNewlist;
    public Button AddChance;
    public Text RemainCount;
    public Transform Bottom;
    public GameObject StealRecordPrefab;
    public Transform RecordContent;
    public Image ResultSprite;
    public Text ResultInfo;
    public Sprite SuccessTitle;
    public Sprite FailedTitle;
    public GameObject NoRecordNotice;
    public StealVegeInfo StealInfo;
    /// <summary>
    /// When non-null, HideResultPanel rebuilds the panel from this snapshot after the result popup
    /// closes; nothing in this class assigns it.
    /// </summary>
    public StealVegeInfo temp_StealInfo;
    /// <summary>
    /// Text colour for failed steal states, while greenColor below marks successful ones; each
    /// component is a 0–255 channel value divided by 255.
    /// </summary>
    private Color redColor = new Color(219f / 255, 54f / 255, 16f / 255);
    private Color greenColor = new Color(79f / 255, 118f / 255, 11f / 255);
    public Sprite SmallDogSprite;
    public Sprite BigDogSprite;
    public GameObject NewRecordNotice;
    public Transform ADRect;
    public GameObject SearchingPanel;
    public Text RemianAddTicketTime;
    /// <summary>
    /// Set by InitStealPanel, and true only when the countdown to the next added ticket is zero.
    /// </summary>
    [HideInInspector]
    public bool AllowAddNewStealTicket;


    /// <summary>
    /// Must run once before the panel is used: it wires each button to its handler and starts with
    /// the record, result and searching sub-panels hidden.
    /// </summary>
    public void Init()
    {
        QuitStealBtn.onClick.AddListener(Hide);
        QuitRecordBtn.onClick.AddListener(HideRecordPanel);
        QuitResultBtn.onClick.AddListener(HideResultPanel);
        RecordBtn.onClick.AddListener(ShowRecordPanel);
        GetNewlist.onClick.AddListener(RequestNewStealList);
        AddChance.onClick.AddListener(AddStealCountRequest);
        RecordPanel.SetActive(false);
        ResultPanel.SetActive(false);
        SearchingPanel.SetActive(false);
    }

    private void HideRecordPanel()
    {
        RecordPanel.SetActive(false);
        eventDispatcher.Dispatch(AudioType.ButtonSound);
    }

    private void HideResultPanel()
    {
        eventDispatcher.Dispatch(AudioType.ButtonSound);
        ResultPanel.gameObject.SetActive(false);
        // Matches the ShowNativeAD dispatched by ShowStealResult, so the ad is shown only while
        // the popup is open.
        eventDispatcher.Dispatch(HideNativeAD);

        // Without a pending snapshot, the candidate list keeps whatever it showed before the popup
        // opened.
        if (temp_StealInfo != null)
        {
            InitStealPanel(temp_StealInfo);
        }
    }

    private void ShowRecordPanel()
    {
        eventDispatcher.Dispatch(AudioType.ButtonSound);
        // FreshRecord, not this method, activates RecordPanel; this only sends the request and
        // clears the new-record flag and badge.
        eventDispatcher.Dispatch(GetRecordRequest);
        stealingManager.haveNewStealRecord = false;
        NewRecordNotice.gameObject.SetActive(false);
    }

    private void RequestNewStealList()
    {
        eventDispatcher.Dispatch(AudioType.ButtonSound);
        eventDispatcher.Dispatch(FreshStealListEvent);
    }

    private void AddStealCountRequest()
    {
        eventDispatcher.Dispatch(AudioType.ButtonSound);
        eventDispatcher.Dispatch(AddStealCount);
    }

    /// <summary>
    /// 初始化偷菜界面
    /// </summary>
    public void InitStealPanel(StealVegeInfo info)
    {
        StealInfo = info;
        RemainCount.text = string.Format(R.strings.steal_remainStealCount, StealInfo.tickets);
        // A countdown of zero means a ticket can be added now, so the label shows the add prompt
        // instead of a timer.
        if (StealInfo.addTicketCountDown == 0)
        {
            AllowAddNewStealTicket = true;
            RemianAddTicketTime.text = R.strings.steal_addCount;
        }
        else
        {
            AllowAddNewStealTicket = false;
            // Seconds are split into a zero-padded mm:ss label, e.g. 125 gives m 2 and s 5, shown
            // as "02:05"; minutes of 100 or more print all their digits.
            int t = StealInfo.addTicketCountDown;
            int m = t / 60;
            int s = t % 60;
            string mstr = m < 10 ? "0" + m : m.ToString();
            string sstr = s < 10 ? "0" + s : s.ToString();
            RemianAddTicketTime.text = string.Format("{0}:{1}", mstr, sstr);
            // The countdown is passed to the manager only while it is running; a zero countdown is
            // not forwarded.
            stealingManager.SetRemainAddTime(StealInfo.addTicketCountDown);
        }
        FreshStealList(StealInfo.targetList);
    }

    /// <summary>
    /// 刷新偷菜候选列表
    /// </summary>
    public void FreshStealList(List<StealInfoClass> infoList)
    {
        // Slot i of Bottom shows entry i, so Bottom needs at least as many children as the list
        // has entries or GetChild throws; slots beyond the list keep their previous contents.
        for (int i = 0; i < infoList.Count; i++)
        {
            Transform child = Bottom.GetChild(i);
            // 目标名称
            child.Find("Name").GetComponent<Text>().text = infoList[i].name;

            // Cleared on every refresh so a reused button never fires for a previous target.
            child.Find("StealBtn").GetComponent<Button>().onClick.RemoveAllListeners();

            // 目标头像
            child.Find("Icon/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>(infoList[i].iconPath);
            Text result = child.Find("Name/State").GetComponent<Text>();
            Image btn = child.Find("StealBtn").GetComponent<Image>();
            // Copied to a loop-local variable so each click closure captures its own entry.
            StealInfoClass stealClass = infoList[i];
            Transform reward = child.Find("Result");
            // Default look: state text shown, steal button and reward hidden. Each case below
            // overrides what it needs, and an unknown state keeps this look with the previous
            // text.
            result.gameObject.SetActive(true);
            btn.gameObject.SetActive(false);
            reward.gameObject.SetActive(false);

            switch (infoList[i].state)
            {
                // 上次偷失败的
                case 2:
                    result.text = R.strings.steal_actionFail;
                    result.color = redColor;
                    reward.gameObject.SetActive(true);
                    // Hides the count label and centres the icon, since a failed attempt shows
                    // only the dog image and no amount.
                    reward.GetChild(0).gameObject.SetActive(false);
                    reward.Find("Reward").transform.localPosition = Vector3.zero;
                    reward.Find("Reward").GetComponent<Image>().sprite = SmallDogSprite;
                    break;
                // 上次没有偷
                case 0:
                    reward.gameObject.SetActive(false);
                    btn.gameObject.SetActive(true);
                    result.gameObject.SetActive(false);
                    btn.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            SendStealRequest(stealClass);
                        }
                    );
                    break;
                // 上次偷成功的
                case 1:
                    result.text = R.strings.steal_actionSuccess;
                    result.color = greenColor;
                    reward.GetChild(0).gameObject.SetActive(true);
                    reward.GetChild(0).GetComponent<Text>().text = "x" + stealClass.rewardPropNumber;
                    reward.Find("Reward").GetComponent<Image>().sprite = Resources.Load<Sprite>(stealClass.rewardSpritePath);
                    // Offset to (-30, 2) here and reset to zero in the failed case, because slots
                    // are reused across refreshes and must not keep a stale position.
                    reward.Find("Reward").transform.localPosition = new Vector3(-30, 2, 0);
                    reward.gameObject.SetActive(true);
                    break;
                default:
                    break;
            }
        }
    }

    private void SendStealRequest(StealInfoClass info)
    {
        eventDispatcher.Dispatch(AudioType.ButtonSound);
        eventDispatcher.Dispatch(StealRequest, info.id);
    }

    /// <summary>
    /// 刷新偷菜记录界面
    /// </summary>
    public void FreshRecord(List<StealInfoClass> recordList)
    {
        // Opened even when there are no records, so the empty notice can be seen.
        RecordPanel.gameObject.SetActive(true);
        // 隐藏所有的小条目
        for (int i = 0; i < RecordContent.childCount; i++)
        {
            // Hiding every entry first clears rows left over from a longer earlier list; items are
            // reused and never destroyed.
            RecordContent.GetChild(i).gameObject.SetActive(false);
        }
        // 如果没有记录就提示
        if (recordList.Count == 0)
        {
            NoRecordNotice.gameObject.SetActive(true);
            return;
        }
        NoRecordNotice.gameObject.SetActive(false);
        // 记录倒过来
        recordList = new List<StealInfoClass>(recordList);
        // Reversed on a copy so the caller's list keeps its order; the last record comes first,
        // e.g. [A, B, C] is shown as C, B, A.
        recordList.Reverse();
        for (int i = 0; i < recordList.Count; i++)
        {
            // 如果记录数大于持有的Content数就生成新的了
            if (i > RecordContent.childCount - 1)
            {
                // One item is appended per missing index, so childCount becomes i + 1 and
                // GetChild(i) below finds the new item.
                GameObject item = GameObject.Instantiate(StealRecordPrefab);
                item.transform.SetParent(RecordContent);
                item.transform.localScale = Vector3.one;
            }
            Transform child = RecordContent.GetChild(i);
            RecordContent.GetChild(i).gameObject.SetActive(true);
            // 小条目名称，超过六位补"..."
            child.Find("Name").GetComponent<Text>().text = recordList[i].name.Length > 6 ? string.Format("{0}...", recordList[i].name.Substring(0, 6)) : recordList[i].name;
            // Only state 1 counts as success; every other state, including 0, is drawn as caught.
            if (recordList[i].state == 1)
            {
                // 成功
                child.Find("Plant").GetComponent<Image>().sprite = Resources.Load<Sprite>(recordList[i].lossSpritePath);
                child.Find("Plant").localScale = new Vector3(0.7f, 0.7f, 0.7f);
                child.Find("Count").GetComponent<Text>().text = "x" + recordList[i].lossPropNUmber;
                child.Find("Text").GetComponent<Text>().text = R.strings.steal_stealRecord_success;
            }
            else
            {
                // 被逮住
                child.Find("Plant").GetComponent<Image>().sprite = Resources.Load<Sprite>("TinyFarm/Sprite/small_dog");
                child.Find("Plant").localScale = new Vector3(1.2f, 1.2f, 1.2f);
                child.Find("Count").GetComponent<Text>().text = "";
                child.Find("Text").GetComponent<Text>().text = R.strings.steal_stealRecord_fail;
            }
            // Native size resets the rect to the sprite's pixel size, and the 0.7 or 1.2 scale set
            // above then shrinks or enlarges it.
            child.Find("Plant").GetComponent<Image>().SetNativeSize();
            child.Find("Icon/Icon").GetComponent<Image>().sprite = Resources.Load<Sprite>(recordList[i].iconPath);
        }
    }

    /// <summary>
    /// 出结果了
    /// 偷菜结果页面
    /// </summary>
    public void ShowStealResult(StealInfoClass result)
    {
        ResultPanel.gameObject.SetActive(true);
        // Same rule as the record list: 1 is success, and anything else is shown as failure with
        // the big dog sprite.
        if (result.state == 1)
        {
            ResultPanel.transform.Find("Title/LightMask").gameObject.SetActive(true);
            ResultPanel.transform.Find("Title/Title").GetComponent<Image>().sprite = SuccessTitle;

            ResultInfo.text = result.rewardPropName + "x" + result.rewardPropNumber;
            ResultSprite.sprite = Resources.Load<Sprite>(result.rewardSpritePath);
        }
        else
        {
            ResultPanel.transform.Find("Title/LightMask").gameObject.SetActive(false);
            ResultPanel.transform.Find("Title/Title").GetComponent<Image>().sprite = FailedTitle;
            ResultSprite.sprite = BigDogSprite;
            ResultInfo.text = R.strings.steal_failNotice;
        }
        // Both images are resized after their sprites change, so success and failure art of
        // different sizes is not stretched.
        ResultSprite.SetNativeSize();
        ResultPanel.transform.Find("Title/Title").GetComponent<Image>().SetNativeSize();
        eventDispatcher.Dispatch(ShowNativeAD);
    }

    public override void OnShow()
    {
        base.OnShow();
        // Only turns the badge on; ShowRecordPanel clears the flag and hides it, so it stays off
        // until the flag is set again.
        if (stealingManager.haveNewStealRecord)
        {
            NewRecordNotice.gameObject.SetActive(true);
        }
    }
}
