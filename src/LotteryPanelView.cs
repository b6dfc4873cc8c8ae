/*
 * Drives the lottery panel: an eight-slot prize wheel, a looping marquee of generated winner
 * notices, a bag of exchangeable items, a reward popup and a shipping address form saved to
 * PlayerPrefs. Init wires the buttons and leaves the draw button disabled until InitRewardList
 * supplies server data. That data fills the wheel once and refreshes the counts and the bag. A
 * draw click only raises PlayLotteryEvent; the mediator answers by setting temp_info and
 * lotteryReward and starting PlayLottery. PlayLottery steps a highlight around the slots and shows
 * the reward panel, and closing that panel applies temp_info.
 */
using DG.Tweening;
using strange.extensions.dispatcher.eventdispatcher.api;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary> 抽奖界面 </summary>
public class LotteryPanelView : Panel
{
    public const string GetRewardList = "LotteryPanelView_GetRewardList";
    /// <summary>
    /// Keys raised on this view's eventDispatcher for the mediator; ExchangeItem carries the
    /// clicked LotteryItem as its payload.
    /// </summary>
    public const string PlayLotteryEvent = "LotteryPanelView_PlayLotteryEvent";
    public const string ExchangeItem = "LotteryPanelView_ExchangeItem";
    public const string ShowNativeAD = "LotteryPanelView_ShowNativeAD";
    public const string HideNativeAD = "LotteryPanelView_HideNativeAD";

    /// <summary>退出按钮</summary>
    public Button QuitBtn;
    /// <summary>轮换中奖人员BG</summary>
    public Transform PaoMaDengBG;
    /// <summary>抽奖按钮</summary>
    public Button ChouJiangBtn;
    /// <summary>剩余抽奖次数</summary>
    public Text RemianCount;
    /// <summary>转盘位置</summary>
    public Transform RewardCircle;
    /// <summary>转盘奖励列表</summary>
    public Transform LotteryRewardParent;
    /// <summary>维护收货地址按钮</summary>
    public Button Address;
    /// <summary>下次抽奖时间</summary>
    public Text Time;
    /// <summary>抽奖规则按钮</summary>
    public Button Rule;
    /// <summary>奖励列表背包显示</summary>
    public Transform RewardList;
    /// <summary>中奖显示面板</summary>
    public GameObject GetRewardPanel;
    /// <summary>关闭中奖显示面板按钮</summary>
    public Button CloseGetRewardBtn;
    /// <summary>抽奖规则界面</summary>
    public GameObject RulePanel;
    /// <summary>关闭抽奖规则界面按钮</summary>
    public Button QuitRulePanel;
    /// <summary>收货地址界面</summary>
    public GameObject AddressPanel;
    /// <summary>关闭收获地址界面按钮</summary>
    public Button QuitAddressPanel;
    /// <summary>保存收获地址按钮</summary>
    public Button ConfrimAddress;
    /// <summary>中奖成功面板</summary>
    public GameObject ExchangeSuccessPanel;
    /// <summary>免费抽奖按钮图片</summary>
    public Sprite FreeDraw;
    /// <summary>广告抽奖按钮图片</summary>
    public Sprite AdDraw;
    /// <summary>确认奖励按钮 -实体奖励</summary>
    public Button ConfirmRewardBtn;
    /// <summary>名字</summary>
    public InputField NameInput;
    /// <summary>地址文本</summary>
    public InputField AddressInput;
    /// <summary>手机号文本</summary>
    public InputField PhoneNumberInput;
    public Transform ADRect;

    public LotteryInfo LotteryInfo;

    /// <summary>
    /// 临时记录数据，用于抽奖完毕回调刷新
    /// </summary>
    public LotteryInfo temp_info;

    /// <summary>
    /// 临时记录数据，用于抽奖完毕确认奖励面板显示
    /// </summary>
    public LotteryReward lotteryReward;

    /// <summary>
    /// PlayerPrefs keys under which SaveAddress stores and LoadAddress restores the three address
    /// fields.
    /// </summary>
    private const string phoneNumberCache = "LotteryPanelView_phoneNumberCache";
    private const string userNameCache = "LotteryPanelView_userNameCache";
    private const string addressCache = "LotteryPanelView_addressCache";

    [Inject]
    public AdsServiceLike adsService { get; set; }

    [Inject]
    public GameDefManager defManager { get; set; }

    /// <summary> 由抽奖服务器传来 </summary>
    public List<LotteryReward> lotteryRewards;

    /// <summary>
    /// Set after the first wheel fill; from then on FreshRewardList only updates the count, timer
    /// and button sprite, and lotteryRewards keeps the list from that first fill.
    /// </summary>
    private bool InitRewardPanelComplete;

    public void Init()
    {
        QuitBtn.onClick.AddListener(Hide);
        Rule.onClick.AddListener(OpenRulePanel);
        QuitRulePanel.onClick.AddListener(HideRulePanel);
        Address.onClick.AddListener(OpenAddressPanel);
        QuitAddressPanel.onClick.AddListener(HideAddressPanel);
        StartPaoMaDeng();
        ChouJiangBtn.onClick.AddListener(ChouJiangBtnClick);
        CloseGetRewardBtn.GetComponent<Button>().onClick.AddListener(HideGetRewardPanel);
        ConfirmRewardBtn.onClick.AddListener(HideGetRewardPanel);
        ConfrimAddress.onClick.AddListener(SaveAddress);
        LoadAddress();
        ChouJiangBtn.enabled = false;
    }

    public override void OnShow()
    {
        base.OnShow();

        //这些都是会有缓动的,为了防止打开界面过早关闭界面造成brants,所以干脆直接先初始化成关闭界面
        ExchangeSuccessPanel.gameObject.SetActive(false);
        GetRewardPanel.gameObject.SetActive(false);
        AddressPanel.gameObject.SetActive(false);
        RulePanel.gameObject.SetActive(false);
    }

    /// <summary> 打开抽奖规则界面 </summary>
    private void OpenRulePanel()
    {
        RulePanel.gameObject.SetActive(true);
        eventDispatcher.Dispatch(AudioType.ButtonSound);
    }

    /// <summary> 关闭抽奖规则界面 </summary>
    private void HideRulePanel()
    {
        RulePanel.gameObject.SetActive(false);
        eventDispatcher.Dispatch(AudioType.ButtonSound);
    }

    /// <summary> 打开地址界面 </summary>
    private void OpenAddressPanel()
    {
        AddressPanel.gameObject.SetActive(true);
        eventDispatcher.Dispatch(AudioType.ButtonSound);
    }

    /// <summary> 关闭地址界面 </summary>
    private void HideAddressPanel()
    {
        AddressPanel.gameObject.SetActive(false);
        eventDispatcher.Dispatch(AudioType.ButtonSound);
    }

    public override void OnHide()
    {
        eventDispatcher.Dispatch(AudioType.ButtonSound);
        base.OnHide();
    }

    private void HideGetRewardPanel()
    {
        // PlayLottery disabled Rule and Address for the spin and re-enabled only the quit and draw
        // buttons, so these two are restored here when the result is dismissed.
        Rule.enabled = true;
        Address.enabled = true;
        eventDispatcher.Dispatch(AudioType.ButtonSound);
        GetRewardPanel.gameObject.SetActive(false);
        // Pairs with the ShowNativeAD raised at the end of ShowRewardPanel.
        eventDispatcher.Dispatch(HideNativeAD);
        // The info kept by the mediator when the draw succeeded is applied only now, refreshing
        // the remaining count and bag after the player has seen the reward.
        InitRewardList(temp_info);
    }

    /// <summary> 开启跑马灯 </summary>
    private void StartPaoMaDeng()
    {
        PaoMaDengBG.GetChild(0).GetComponent<Text>().text = GetRandomRewardNotice();
        PaoMaDengBG.GetChild(1).GetComponent<Text>().text = GetRandomRewardNotice();
        PaoMaDengBG.GetChild(2).GetComponent<Text>().text = GetRandomRewardNotice();
        PaoMaDengDG();
    }

    /// <summary> 跑马灯dotween </summary>
    private void PaoMaDengDG()
    {
        // Each cycle waits two seconds, then moves every line up 30 units over one second; after
        // the first cycle the lines go from 15, -15 and -45 to 45, 15 and -15. All three tweens
        // share timing, so the last one's callback rotates the line now at 45 to the bottom (-45)
        // with new text and starts the next cycle.
        PaoMaDengBG.GetChild(0).DOLocalMoveY(45, 1).SetDelay(2);
        PaoMaDengBG.GetChild(1).DOLocalMoveY(15, 1).SetDelay(2);
        PaoMaDengBG.GetChild(2).DOLocalMoveY(-15, 1).SetDelay(2).OnComplete(() =>
        {
            var topLine = PaoMaDengBG.GetChild(0);
            // Moving it to last sibling keeps child indices 0 to 2 in top-to-bottom order for the
            // next cycle.
            topLine.SetAsLastSibling();
            topLine.GetComponent<Text>().text = GetRandomRewardNotice();
            topLine.transform.localPosition = new Vector3(0, -45, 0);
            PaoMaDengDG();
        });
    }

    /// <summary> 获取跑马灯内容 </summary>
    private string GetRandomRewardNotice()
    {
        string personName = GetRandomName();
        string personReward = GetRandomItem();
        // Only the first and last characters of the name are passed to the format string; a
        // one-character name gives the same character twice.
        return string.Format(R.strings.lottety_paoMaDeng, personName.Substring(0, 1), personName.Substring(personName.Length - 1, 1), personReward);
    }

    /// <summary> 跑马灯物品名称,去掉碎片字样 </summary>
    private string GetRandomItem()
    {
        // Strips every occurrence of the marker named in the summary, so the notice shows the
        // whole item name.
        string item = defManager.GetRandomRewardPropDef().name;
        if (item.Contains("碎片"))
        {
            item = item.Replace("碎片", "");
        }
        return item;
    }

    /// <summary> 获取跑马灯名称 </summary>
    private string GetRandomName()
    {
        // Random.Range with integer bounds excludes the upper bound, so ids run from 1 to the NPC
        // count inclusive.
        var id = Random.Range(1, defManager.GetAllNpcCount() + 1);
        var def = defManager.GetNpcDefById(id);
        if (def != null)
        {
            return def.nickname;
        }
        else
        {
            // Falls back to the numeric id as text when no NPC definition has that id.
            return id.ToString();
        }
    }

    /// <summary> 加载收获地址 </summary>
    private void LoadAddress()
    {
        // Each field is looked up by its path under AddressPanel rather than through NameInput,
        // AddressInput or PhoneNumberInput, and only fields with a saved key are filled.
        if (PlayerPrefs.HasKey(phoneNumberCache))
        {
            AddressPanel.transform.Find("BG/PhoneNumber/InputField").GetComponent<InputField>().text = PlayerPrefs.GetString(phoneNumberCache);
        }
        if (PlayerPrefs.HasKey(addressCache))
        {
            AddressPanel.transform.Find("BG/Address/InputField").GetComponent<InputField>().text = PlayerPrefs.GetString(addressCache);
        }
        if (PlayerPrefs.HasKey(userNameCache))
        {
            AddressPanel.transform.Find("BG/Name/InputField").GetComponent<InputField>().text = PlayerPrefs.GetString(userNameCache);
        }
    }

    /// <summary> 保存收获地址 </summary>
    private void SaveAddress()
    {
        eventDispatcher.Dispatch(AudioType.ButtonSound);
        // Checks run in order and only the first failing one is reported: name 1 to 10 characters,
        // address at least 5, phone 5 to 11. Only lengths are checked, so "abcde" passes as a
        // phone number.
        if (NameInput.text.Length < 1 || NameInput.text.Length > 10)
        {
            Debug.LogWarning(R.strings.address_notTheNormalWayOfName);
            FarmLandNotice.ShowNotice(R.strings.address_notTheNormalWayOfName);
        }
        else if (AddressInput.text.Length < 5)
        {
            Debug.LogWarning(R.strings.address_notTheNormalWayOfAddress);
            FarmLandNotice.ShowNotice(R.strings.address_notTheNormalWayOfAddress);
        }
        else if (PhoneNumberInput.text.Length < 5 || PhoneNumberInput.text.Length > 11)
        {
            Debug.LogWarning(R.strings.address_notTheNormalWayOfPhoneNumber);
            FarmLandNotice.ShowNotice(R.strings.address_notTheNormalWayOfPhoneNumber);
        }
        else
        {
            // Nothing is written unless all three checks pass; then all three fields are saved
            // together and the form closes.
            PlayerPrefs.SetString(phoneNumberCache, PhoneNumberInput.text);
            PlayerPrefs.SetString(addressCache, AddressInput.text);
            PlayerPrefs.SetString(userNameCache, NameInput.text);
            FarmLandNotice.ShowNotice(R.strings.address_saveSuccess);
            AddressPanel.gameObject.SetActive(false);
        }
    }

    private void ChouJiangBtnClick()
    {
        eventDispatcher.Dispatch(AudioType.ButtonSound);
        // The view does not start the spin itself; the mediator checks the remaining counts, and
        // only a successful server reply leads to PlayLottery.
        eventDispatcher.Dispatch(PlayLotteryEvent);
    }

    /// <summary>
    /// rewardIndex is the 0-based slot index; slots are named "1" to "8", and RewardCircle's name is
    /// the slot where the last spin stopped.
    /// </summary>
    public IEnumerator PlayLottery(int rewardIndex)
    {
        // All four buttons are disabled for the spin; PlayLottery re-enables quit and draw at the
        // end, and HideGetRewardPanel re-enables rule and address.
        QuitBtn.enabled = false;
        ChouJiangBtn.enabled = false;
        Rule.enabled = false;
        Address.enabled = false;
        // RewardCircle must be named with a slot number from 1 to 8; after any step
        // SetNewRewardCircle has made it one of the slot objects, so its name is that slot's
        // number.
        int startIndex = int.Parse(RewardCircle.gameObject.name);
        for (int i = 0; i < 8; i++)
        {
            // Covers all eight slots so only the slot under the highlight shows uncovered.
            LotteryRewardParent.GetChild(i).Find("Cover").gameObject.SetActive(true);
        }
        LotteryRewardParent.Find(startIndex.ToString()).GetComponent<Image>().color = Color.white;
        // Speeds up over one lap: step i waits 0.1 - 0.005*i seconds, from 0.095 down to 0.06.
        // Slot numbers wrap from 8 back to 1.
        for (int i = 1; i < 9; i++)
        {
            startIndex++;
            if (startIndex > 8)
            {
                startIndex = 1;
            }
            SetNewRewardCircle(LotteryRewardParent.Find(startIndex.ToString()));
            yield return new WaitForSeconds(0.1f - 0.005f * i);
        }
        // Two fast laps at 0.05 seconds per step. With the first lap that makes 24 steps, a
        // multiple of 8, so the highlight is back on the start slot when the slowdown begins.
        for (int i = 0; i < 2; i++)
        {
            for (int j = 1; j < 9; j++)
            {
                startIndex++;
                if (startIndex > 8)
                {
                    startIndex = 1;
                }
                SetNewRewardCircle(LotteryRewardParent.Find(startIndex.ToString()));
                yield return new WaitForSeconds(0.05f);
            }
        }
        // Slowdown: each step takes 0.1 + 0.01*i seconds. It stops on slot rewardIndex+1, but only
        // after more than 9 steps, so there is always a visible slowdown. At most rewardIndex+19
        // steps are taken, which is enough to reach any slot after step 9.
        for (int i = 1; i < rewardIndex + 20; i++)
        {
            startIndex++;
            if (startIndex > 8)
            {
                startIndex = 1;
            }
            SetNewRewardCircle(LotteryRewardParent.Find(startIndex.ToString()));
            yield return new WaitForSeconds(0.1f + 0.01f * i);
            // Example: start slot 3, rewardIndex 5, target slot 6. The slowdown reaches slot 6 at
            // steps 3, 11 and 19; step 3 is not past 9, so it stops at step 11. With rewardIndex
            // -1 the target 0 never matches and the loop ends after step 18.
            if (startIndex == rewardIndex + 1 && i > 9)
            {
                break;
            }
        }
        // After a half-second pause the reward panel opens; rule and address stay disabled until
        // that panel is closed.
        yield return new WaitForSeconds(0.5f);
        ChouJiangBtn.enabled = true;
        ShowRewardPanel(lotteryReward);
        QuitBtn.enabled = true;
    }

    /// <summary> 设置转动圆圈位置(红色高光) </summary>
    public void SetNewRewardCircle(Transform newRewardCircle)
    {
        // Re-covers the previous slot before switching, so only one slot is uncovered at a time.
        RewardCircle.transform.Find("Cover").gameObject.SetActive(true);
        RewardCircle = newRewardCircle;
        RewardCircle.transform.Find("Cover").gameObject.SetActive(false);
    }

    /// <summary> 显示中奖panel </summary>
    public void ShowRewardPanel(LotteryReward reward)
    {
        GetRewardPanel.gameObject.SetActive(true);
        var BG = GetRewardPanel.transform.Find("BG");
        // The popup image is chosen by reward item id through LotteryMessageHandler, not from the
        // reward's own imagePath used on the wheel.
        BG.Find("Item").GetComponent<Image>().sprite = Resources.Load<Sprite>(LotteryMessageHandler.ReturnRewardPanelSpritePath(reward.rewardItemId));
        BG.Find("Item").GetComponent<Image>().SetNativeSize();
        BG.Find("Info").GetComponent<Text>().text = reward.name;
        // Rewards whose prop name contains one of these markers are shown with a count and a
        // confirm button; every other reward goes to the progress-bar branch.
        if (reward.propDef.name.Contains("金币") || reward.propDef.name.Contains("营养液") || reward.propDef.name.Contains("加速剂"))
        {
            //不是碎片时,撤掉滑动条,改为确认按钮
            BG.Find("Slider").gameObject.SetActive(false);
            BG.Find("Progress").gameObject.SetActive(false);
            BG.Find("Item/suipian").gameObject.SetActive(false);
            BG.Find("Info").localPosition = new Vector3(0f, -100f, 0f);
            BG.Find("Info").GetComponent<Text>().text = reward.name + "x" + reward.rewardItemCount;
            ConfirmRewardBtn.gameObject.SetActive(true);
        }
        else
        {
            if (reward.propDef.name.Contains("话费"))
            {
                BG.Find("Item/suipian").transform.localPosition = new Vector3(145f, -90f);
            }
            else
            {
                BG.Find("Item/suipian").transform.localPosition = new Vector3(78f, -60f);
            }
            ConfirmRewardBtn.gameObject.SetActive(false);
            BG.Find("Slider").gameObject.SetActive(true);
            BG.Find("Progress").gameObject.SetActive(true);
            BG.Find("Item/suipian").gameObject.SetActive(true);

            //是碎片时,先调整显示回之前的数额,再动画进度条
            var lotteryItem = temp_info.bag.Find((p) => p.id == reward.rewardItemId);

            BG.Find("Progress").GetComponent<Text>().text = $"{lotteryItem.currentCount}/{lotteryItem.requireCount}";
            BG.Find("Info").localPosition = new Vector3(0, -117f, 0f);
            // Example: currentCount 7, requireCount 10 and rewardItemCount 2 give the text 7/10
            // and a bar that fills from 0.5 to 0.7 over one second.
            BG.Find("Slider/Slider/SliderBar").GetComponent<Image>().fillAmount = (float)(lotteryItem.currentCount - reward.rewardItemCount) / lotteryItem.requireCount;
            var targetFillAmount = (float)(lotteryItem.currentCount) / lotteryItem.requireCount;

            BG.Find("Slider/Slider/SliderBar").GetComponent<Image>().DOFillAmount(targetFillAmount, 1f);
        }
        // Asks the mediator to place a native ad into ADRect's first child while the popup is
        // open.
        eventDispatcher.Dispatch(LotteryPanelView.ShowNativeAD);
    }

    /// <summary> 初始化转盘 </summary>
    public void InitRewardList(LotteryInfo info)
    {
        // Replaces the info that the draw button and bag read from, then re-enables drawing.
        LotteryInfo = info;
        FreshRewardList();
        FreshBag();
        ChouJiangBtn.enabled = true;
    }

    /// <summary> 刷新转盘 </summary>
    public void FreshRewardList()
    {
        RemianCount.text = string.Format(R.strings.lottery_remianCount, LotteryInfo.remainCount);
        Time.text = LotteryInfo.timeDelay;
        // Zero or fewer free draws shows the ad sprite, matching the mediator's rule that such a
        // draw needs a rewarded ad first.
        if (LotteryInfo.remianFreeCount <= 0)
        {
            ChouJiangBtn.GetComponent<Image>().sprite = AdDraw;
        }
        else
        {
            ChouJiangBtn.GetComponent<Image>().sprite = FreeDraw;
        }

        if (InitRewardPanelComplete)
        {
            return;
        }

        // allReward[i] goes into the slot named i+1, so a reward's list index plus one is its slot
        // number, which PlayLottery relies on. Past eight rewards the fill stops with a warning,
        // though lotteryRewards still receives the whole list.
        int needFillCount = 1;
        //初始化转盘奖励文字基础
        for (int i = 0; i < LotteryInfo.allReward.Count; i++)
        {
            if (needFillCount > 8)
            {
                Debug.LogWarning("已超过当前可显示奖励列表--奖励总数为" + LotteryInfo.allReward.Count);
                break;
            }
            var child = LotteryRewardParent.Find(needFillCount.ToString());
            LotteryReward item = LotteryInfo.allReward[i];
            // Coins, speed-ups and nutrients get an "x count" suffix.
            if (item.name.Contains("金币") || item.name.Contains("加速") || item.name.Contains("营养"))
            {
                child.Find("Info").GetComponent<Text>().text = string.Format("{0}x{1}", item.name, item.rewardItemCount);
            }
            else
            {
                child.Find("Info").GetComponent<Text>().text = item.name;
            }
            child.Find("Info").gameObject.name = item.rewardItemId.ToString();
            child.Find("Sprite").GetComponent<Image>().sprite = Resources.Load<Sprite>(item.imagePath);
            child.Find("Sprite").GetComponent<Image>().SetNativeSize();
            //手机卡图片尺寸不同--重新设置大小
            if (item.imagePath.Contains("4005") || item.imagePath.Contains("4006"))
            {
                child.Find("Sprite").localScale = new Vector3(1.3f, 1.3f, 0.7f);
            }
            else
            {
                child.Find("Sprite").localScale = new Vector3(1.1f, 1.1f);
            }
            needFillCount++;
        }
        lotteryRewards = LotteryInfo.allReward;
        InitRewardPanelComplete = true;
    }

    /// <summary> 刷新背包 </summary>
    public void FreshBag()
    {
        for (int i = 0; i < LotteryInfo.bag.Count; i++)
        {
            // Child i is filled from the bag entry whose id ReturnBagRewardID maps to i, not from
            // bag[i]; the loop uses only the bag's count, so the bag is expected to hold those six
            // ids and RewardList at least as many children.
            Transform childTransform = RewardList.GetChild(i);
            var item = ReturnItem(ReturnBagRewardID(i));
            // Clearing listeners first keeps repeated refreshes from stacking click handlers.
            childTransform.GetComponent<Button>().onClick.RemoveAllListeners();
            // stateCode 2 hides everything but the state mark, 1 shows only the exchange button,
            // and any other value shows the progress bar and count.
            if (item.stateCode == 2)
            {
                //兑换已完成
                childTransform.Find("State").gameObject.SetActive(true);
                childTransform.Find("Slider").gameObject.SetActive(false);
                childTransform.Find("Progress").gameObject.SetActive(false);
                childTransform.Find("ExchangeBtn").gameObject.SetActive(false);
            }
            else if (item.stateCode == 1)
            {
                //可兑换
                childTransform.Find("State").gameObject.SetActive(false);
                childTransform.Find("Slider").gameObject.SetActive(false);
                childTransform.Find("Progress").gameObject.SetActive(false);
                childTransform.Find("ExchangeBtn").gameObject.SetActive(true);
            }
            else
            {
                childTransform.Find("State").gameObject.SetActive(false);
                childTransform.Find("Slider").gameObject.SetActive(true);
                childTransform.Find("Progress").gameObject.SetActive(true);
                childTransform.Find("ExchangeBtn").gameObject.SetActive(false);
            }

            childTransform.Find("Name").GetComponent<Text>().text = item.name;
            // Bar and text are set in every state, even when hidden; for example 3 of 5 pieces
            // gives a fill of 0.6 and the text 3/5.
            childTransform.Find("Slider/SliderBar").GetComponent<Image>().fillAmount = (float)item.currentCount / item.requireCount;
            childTransform.Find("Progress").GetComponent<Text>().text = string.Format("{0}/{1}", item.currentCount, item.requireCount);

            childTransform.Find("Sprite/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>(item.imagePath);
            childTransform.Find("Sprite/Image").GetComponent<Image>().SetNativeSize();
            childTransform.Find("Sprite/Image").localScale = Vector3.one;
            // An exchangeable item sends itself to the mediator, which throttles it with the
            // request cooldown; a finished item gets no click handler.
            if (item.stateCode == 1)
            {
                childTransform.GetComponent<Button>().onClick.AddListener(() =>
            {
                eventDispatcher.Dispatch(ExchangeItem, item);
                eventDispatcher.Dispatch(AudioType.ButtonSound);
            });
            }
            else if (item.stateCode != 2)
            {
                childTransform.GetComponent<Button>().onClick.AddListener(() =>
            {
                FarmLandNotice.ShowNotice(R.strings.lottery_notEnoughPiece);
                eventDispatcher.Dispatch(AudioType.ButtonSound);
            });
            }
        }
    }

    /// <summary> 显示兑换成功Panel </summary>
    public void ShowExchangeSuccessPanel(LotteryItem item)
    {
        // Only items 4001 and 4002 keep the panel open, each with its own fixed count text and
        // Info2 visibility; any other id closes it again at once.
        ExchangeSuccessPanel.gameObject.SetActive(true);
        var successPanel = ExchangeSuccessPanel.transform.Find("TakeCashSuccessPanel");
        ExchangeSuccessPanel.transform.Find("TakeCashSuccessPanel/QuitBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            ExchangeSuccessPanel.gameObject.SetActive(false);
        });
        if (item.id == 4001)
        {
            //话费
            successPanel.Find("Count").GetComponent<Text>().text = "0.3";
            successPanel.Find("Info2").gameObject.SetActive(false);
        }
        else if (item.id == 4002)
        {
            //话费
            successPanel.Find("Count").GetComponent<Text>().text = "10";
            successPanel.Find("Info2").gameObject.SetActive(true);
        }
        else
        {
            ExchangeSuccessPanel.gameObject.SetActive(false);
        }
    }

    private LotteryItem ReturnItem(int id)
    {
        // Returns the first bag entry with that id, or null when there is none.
        var item = LotteryInfo.bag.Find((p) => p.id == id);
        if (item == null)
        {
            return null;
        }
        return item;
    }

    private int ReturnBagRewardID(int childIndex)
    {
        // Fixed mapping from bag slot to item id, with 4005 placed before 4004; indices above 5
        // return 0.
        switch (childIndex)
        {
            case 0:
                return 4001;
            case 1:
                return 4002;
            case 2:
                return 4003;
            case 3:
                return 4005;
            case 4:
                return 4004;
            case 5:
                return 4006;
            default:
                break;
        }
        return 0;
    }
}
