/*
 * Displays the order list and the reward popup, and turns button taps into string events on the
 * view dispatcher for the mediator to handle. ShowPanel hides the row container and asks for
 * orders; InitOrderPanel then fills reusable rows, one OrderItemView per order, and shows the
 * container again. Each row stores its data in SetData and draws it on its next Update, finding
 * its child objects once before the first draw. A row whose order is claimable wobbles its sell
 * button in a repeating tween. Its tap sends the order's itemDefId back through the panel's
 * dispatcher as a claim request.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class OrderFormInfoPanelView : TinyFarmInfoPanelBaseView
{

    public const string GetOrderProgress = "OrderFormInfoPanelView_GetOrderProgress"; //请求订单进度
    public const string TakeReward = "OrderFormInfoPanelView_TakeReward";//请求领取订单
    public const string ShowRecordPanelEvent = "OrderFormInfoPanelView_ShowRecordPanelEvent";//显示领取记录
    public const string ShowAddressPanelEvent = "OrderFormInfoPanelView_ShowAddressPanelEvent";//显示订单地址
    public const string ShowOrderPanelEvent = "OrderFormInfoPanelView_ShowOrderPanelEvent";//显示订单面板


    public Sprite xinrenSprite;
    public Sprite chujiSprite;
    public Sprite zhongjiSprite;
    public Sprite gaojiSprite;
    public Sprite meirifuliSprite;


    public Button RecordBtn;
    public Button AddressBtn;
    public Text Info;
    public Transform Content;
    public GameObject GoodsPrefab;
    private int OrderCount;
    public Sprite RedBack;
    public Sprite GreenBack;
    public Sprite SellSprite;
    public Sprite ExchangeSprite;

    public GameObject OrderPanel;
    public GameObject RewardPanel;
    public Button QuitRewardBtn;
    public Text RewardCountText;

    public Text RewardInfoText;
    private Transform xiaoMaiOrder;

    /// <summary>
    /// Each call adds one more listener per button; the mediator calls it once, in OnRegister.
    /// </summary>
    public override void Init()
    {
        base.Init();
        RecordBtn.onClick.AddListener(OnRecordBtn);
        AddressBtn.onClick.AddListener(OnAddressBtn);
        QuitRewardBtn.onClick.AddListener(OnQuitReward);
    }

    private void OnRecordBtn()
    {
        dispatcher.Dispatch(ShowRecordPanelEvent);
    }

    private void OnAddressBtn()
    {
        dispatcher.Dispatch(ShowAddressPanelEvent);
        dispatcher.Dispatch(AudioType.ButtonSound);
    }

    private void OnQuitReward()
    {
        RewardPanel.gameObject.SetActive(false);
        dispatcher.Dispatch(AudioType.ButtonSound);
    }

    public void ShowPanel()
    {
        base.Show();
        // The container stays hidden until InitOrderPanel fills it, so rows from the previous
        // opening aren't shown while the request is pending.
        Content.gameObject.SetActive(false);
        dispatcher.Dispatch(GetOrderProgress);
        RewardPanel.gameObject.SetActive(false);
    }

    public void InitOrderPanel(List<OrderFormClass> allOrder)
    {
        // Every existing row is first hidden and shrunk to zero scale; only the first
        // allOrder.Count rows are shown again below, so surplus rows from a longer earlier list
        // stay hidden.
        for (int i = 0; i < Content.childCount; i++)
        {
            Content.GetChild(i).localScale = Vector3.zero;
            Content.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < allOrder.Count; i++)
        {
            // Rows are reused by index, and a prefab copy is appended only when the index passes
            // the last child; e.g. with 3 children and 5 orders, indexes 3 and 4 each instantiate
            // one row.
            if (i > Content.childCount - 1)
            {
                var newItem = GameObject.Instantiate(GoodsPrefab);
                newItem.transform.SetParent(Content);
                newItem.transform.SetAsLastSibling();
                newItem.transform.localScale = Vector3.one;
                newItem.gameObject.SetActive(true);

            }
            var item = Content.GetChild(i).gameObject;
            var itemView = item.GetComponent<OrderItemView>();
            // Rows made from the prefab get their OrderItemView here when the prefab lacks one.
            // Parent is set only in this branch, and the row's tag sprites and claim dispatch go
            // through it.
            if (itemView == null)
            {
                itemView = item.AddComponent<OrderItemView>();
                itemView.parent = this;
            }
            // Remembers the row whose order name contains this fixed text, for ReturnXiaoMaiOrder;
            // if several match, the last one wins.
            if (allOrder[i].name.Contains("小麦"))
            {
                xiaoMaiOrder = Content.GetChild(i);
            }
            itemView.SetData(allOrder[i], RedBack, GreenBack, SellSprite, ExchangeSprite);
            item.transform.localScale = Vector3.one;
            item.SetActive(true);
        }
        // Counts all children, hidden surplus rows included.
        OrderCount = Content.childCount;
        // Resets the container position so the list opens at its start.
        Content.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        Content.gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows the amount as returned. RewardInfoText appears only when notureRewardCount is true.
    /// </summary>
    public void ShowRewardPanel(OrderFormClass rewardOrder)
    {
        RewardPanel.gameObject.SetActive(true);
        RewardCountText.text = rewardOrder.rewardCount.ToString();
        RewardInfoText.gameObject.SetActive(rewardOrder.notureRewardCount);
    }

    /// <summary>
    /// Returns the remembered row, or null if no order row has matched yet.
    /// </summary>
    public Transform ReturnXiaoMaiOrder()
    {
        if (xiaoMaiOrder != null)
        {
            return xiaoMaiOrder;
        }
        return null;
    }
}

public class OrderItemView : MonoBehaviour
{
    /// <summary>
    /// _initialized makes Init run once; _DelayedUpdateVisuals marks data that SetData stored but
    /// hasn't drawn yet.
    /// </summary>
    private bool _initialized;
    private bool _DelayedUpdateVisuals;

    private OrderFormClass order;
    public OrderFormInfoPanelView parent;
    private Transform bg;
    private Transform sellBtn;
    private Sprite redBack;
    private Sprite greenBack;
    private Tween tween;
    private Color redLine = new Color(251f / 255f, 211f / 255f, 105F / 255F);
    private Color greenLine = new Color(126f / 255f, 187F / 255F, 21F / 255F);
    private Sprite sellback;
    private Sprite exchangeback;


    /// <summary>
    /// Only stores the data and sprites. Drawing waits for Update, because bg and sellBtn are found
    /// in Init, which may not have run yet for a row whose component was just added.
    /// </summary>
    public void SetData(OrderFormClass data, Sprite red, Sprite green, Sprite sell, Sprite change)
    {
        redBack = red;
        greenBack = green;
        sellback = sell;
        exchangeback = change;
        order = data;
        _DelayedUpdateVisuals = true;
    }

    private void Update()
    {
        // Init runs before the first draw in the same frame, so UpdateVisuals always finds bg and
        // sellBtn set.
        if (!_initialized)
        {
            _initialized = true;
            Init();
        }
        if (_DelayedUpdateVisuals)
        {
            _DelayedUpdateVisuals = false;
            UpdateVisuals();
        }
    }

    private void Init()
    {
        bg = transform.Find("BG");
        sellBtn = bg.Find("SellBtn");
        sellBtn.GetComponent<Button>().onClick.AddListener(OnClickSellBtn);
    }

    /// <summary>
    /// The sound plays on every tap. A claimable order sends its itemDefId as a TakeReward event,
    /// which the mediator throttles; an order in the buzu state shows a notice; other states do
    /// nothing.
    /// </summary>
    private void OnClickSellBtn()
    {
        parent.dispatcher.Dispatch(AudioType.ButtonSound);
        if (order != null && order.state == OrderFormClass.OrderState.keshoumai)
        {
            parent.dispatcher.Dispatch(OrderFormInfoPanelView.TakeReward, order.itemDefId);
            return;
        }
        if (order != null && order.state == OrderFormClass.OrderState.buzu)
        {
            FarmLandNotice.ShowNotice(R.strings.market_notEnoughCount, Vector3.zero);
        }
    }

    private void UpdateVisuals()
    {
        // Stops the wobble from the row's previous data before the state is redrawn; the button's
        // rotation is reset to zero below.
        if (tween != null)
            tween.Kill();
        // The default sell sprite is set before SetTagSprite, which replaces it with the exchange
        // sprite for the MeiRiFuLi tag, so this order matters.
        sellBtn.GetComponent<Image>().sprite = sellback;
        bg.Find("PlantSprite").GetComponent<Image>().sprite = Resources.Load<Sprite>(order.spritePath);
        bg.Find("PlantSprite").GetComponent<Image>().SetNativeSize();
        SetTagSprite(bg.Find("Tag").GetComponent<Image>(), order.tag);
        bg.Find("SellBtn").localEulerAngles = Vector3.zero;
        SetState(sellBtn.GetComponent<Image>(), order);
        bg.Find("Name").GetComponent<Text>().text = order.name;
        // Shows the counts as progress over target and fills the bar with the same ratio: 3 of 10
        // gives the text 3/10 and a fill of 0.3.
        bg.Find("Slider/Progress").GetComponent<Text>().text = string.Format("{0}/{1}", order.totalCount, order.requireCount);
        bg.Find("Slider/SliderBar").GetComponent<Image>().fillAmount = (float)order.totalCount / (float)order.requireCount;
        bg.Find("Reward").GetComponent<Text>().text = order.rewardCount.ToString() + R.strings.common_yuan;
    }

    /// <summary>
    /// Sets the row's look per state. The ShenHeNotice object is hidden first and shown again only
    /// for a keshoumai order with non-empty shenHeNotice text. Only keshoumai starts the wobble.
    /// Yiwancheng hides the sell button and reward and shows the Complete mark. Any other state
    /// leaves the objects as they were.
    /// </summary>
    private void SetState(Image image, OrderFormClass order)
    {
        bg.Find("ShenHeNotice").gameObject.SetActive(false);
        switch (order.state)
        {
            case OrderFormClass.OrderState.buzu:
                sellBtn.gameObject.SetActive(true);
                bg.Find("Complete").gameObject.SetActive(false);
                bg.Find("Slider/SliderBar").GetComponent<Image>().color = greenLine;
                bg.GetComponent<Image>().sprite = redBack;
                bg.Find("Reward").gameObject.SetActive(true);
                break;
            case OrderFormClass.OrderState.keshoumai:
                sellBtn.gameObject.SetActive(true);
                bg.Find("Complete").gameObject.SetActive(false);
                bg.GetComponent<Image>().sprite = redBack;
                bg.Find("Slider/SliderBar").GetComponent<Image>().color = greenLine;
                bg.Find("Reward").gameObject.SetActive(true);
                RotateAction(bg.Find("SellBtn"));
                if (order.shenHeNotice != "")
                {
                    bg.Find("ShenHeNotice").gameObject.SetActive(true);
                    bg.Find("ShenHeNotice").GetComponent<Text>().text = order.shenHeNotice;
                }
                break;
            case OrderFormClass.OrderState.yiwancheng:
                sellBtn.gameObject.SetActive(false);
                bg.Find("Complete").gameObject.SetActive(true);
                bg.GetComponent<Image>().sprite = greenBack;
                bg.Find("Slider/SliderBar").GetComponent<Image>().color = greenLine;
                bg.Find("Reward").gameObject.SetActive(false);
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// None and any unlisted tag leave the image's current sprite unchanged.
    /// </summary>
    private void SetTagSprite(Image image, OrderFormClass.OrderTag tag)
    {
        switch (tag)
        {
            case OrderFormClass.OrderTag.None:
                break;
            case OrderFormClass.OrderTag.chuji:
                image.sprite = parent.chujiSprite;
                break;
            case OrderFormClass.OrderTag.zhongji:
                image.sprite = parent.zhongjiSprite;
                break;
            case OrderFormClass.OrderTag.gaoji:
                image.sprite = parent.gaojiSprite;
                break;
            case OrderFormClass.OrderTag.xinren:
                image.sprite = parent.xinrenSprite;
                break;
            case OrderFormClass.OrderTag.MeiRiFuLi:
                image.sprite = parent.meirifuliSprite;
                sellBtn.GetComponent<Image>().sprite = exchangeback;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Wobbles the button in a loop: after a 2 s delay it turns to 20 degrees in 0.1 s, then to
    /// -35, 10, -15 and back to 0 in 0.15 s each, then calls itself again, so a cycle takes 2.7 s.
    /// Each step overwrites tween. Killing it in UpdateVisuals stops the current step and with it
    /// the chain, as a killed tween doesn't run its completion callback.
    /// </summary>
    private void RotateAction(Transform btn)
    {
        tween = btn.DOLocalRotate(new Vector3(0, 0, 20f), 0.1F, RotateMode.Fast).SetDelay(2F)
    .OnComplete(
            () =>
            {
                tween = btn.DOLocalRotate(new Vector3(0, 0, -35f), 0.15f).OnComplete(
                 () =>
                 {
                     tween = btn.DOLocalRotate(new Vector3(0, 0, 10f), 0.15F).OnComplete(
                         () =>
                         {
                             tween = btn.DOLocalRotate(new Vector3(0, 0, -15f), 0.15F).OnComplete(
                                 () =>
                                 {
                                     tween = btn.DOLocalRotate(new Vector3(0, 0, 0f), 0.15F).OnComplete(
                                     () =>
                                     {
                                         RotateAction(btn);
                                     });
                                 });
                         });
                 });
            });
    }
}
