/*
 * Runs a tutorial overlay over the farm hall that walks the player through planting, speeding up,
 * harvesting and opening the order form for the hall's XiaoMai plant. Init reads the player's
 * saved guide step, adds one, checks the plot's state and jumps to the matching step method; if
 * the state doesn't fit, the overlay destroys itself. Each step shows one Step transform through
 * ShowStep, places a button and the Finger over real hall controls, and on click dispatches
 * SetGuideStep with the next enum value before firing a context request and often the next step.
 * While the speed-up step is shown, Update mirrors the hall's growth slider onto the overlay.
 */
using DG.Tweening;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.UI;

public class GuidePanelView : Panel
{
	[Inject(ContextKeys.CONTEXT_DISPATCHER)]
	public IEventDispatcher contextDispatcher { get; set; }



	[Inject]
	public PopupMediator popupMediator { get; set; }

	public Transform Step1;
	public Transform Step2;
	public Transform Step3;
	public Transform Step4;
	public Transform Step5;
	public Transform Step6;
	public GameObject Finger;


	/// <summary>
	/// Set in Init to the saved GuideStep plus one; values 1 to 6 pick a step, and any other value
	/// shows nothing but still parents the overlay to the canvas.
	/// </summary>
	private int totalStepIndex = 1; //shiji index = totalStepIndex -1;
	private Transform Canvas;
	public Transform SellPlantP;

	/// <summary>
	/// Keys built from the class name so they stay distinct from same-suffix keys of other views;
	/// they go out on this view's own eventDispatcher.
	/// </summary>
	public const string FinishGuide = nameof(GuidePanelView) + "_FinishGuide";
	public const string StartHarvestStateCheck = nameof(GuidePanelView) + "_StartHarvestStateCheck";
	public const string SetGuideStep = nameof(GuidePanelView) + "_SetGuideStep";


	/// <summary>
	/// The Step transform now visible; ShowStep hides it before switching, and most steps find
	/// their "Button" child through it.
	/// </summary>
	private Transform totalStep;

	/// <summary>
	/// Silder is the overlay's progress display; CopySlider is the hall slider it copies from,
	/// assigned in GuideStep3.
	/// </summary>
	public Transform Silder;
	public Transform CopySlider;

	[Inject]
	public PlayerManager playerManager { get; set; }

	/// <summary>
	/// Farmland of the hall's XiaoMai plant, read once in Init and used by the Check methods and
	/// Step1Call.
	/// </summary>
	private Farmland farmland;
	public void Init()
	{
		Canvas = popupMediator.Canvas;
		// For example, a saved GuideStep of 2 gives 3 and enters the speed-up branch.
		totalStepIndex = playerManager.player.GuideStep + 1;
		// Needs the Hall panel registered with the popup mediator and its XiaoMai plant carrying a
		// FarmlandPlantView.
		farmland = ((TinyFarmHallView)popupMediator.GetPanel(PanelKeys.Hall)).ReturnXiaoMaiPlant().GetComponent<FarmlandPlantView>().farmland;

		switch (totalStepIndex)
		{
			// Steps 1 and 2 both restart at step 1, because step 2 clones the produce button of
			// the info panel that step 1's click opens.
			case 1:
			case 2:
				if (CheckStep12CanBePlay())
				{
					// The real plant is then scaled to zero, hiding it; the harvest and final
					// clicks scale it back to one.
					GuideStep1();
                    ((TinyFarmHallView)popupMediator.GetPanel(PanelKeys.Hall)).ReturnXiaoMaiPlant().localScale = Vector3.zero;
                }
                else
				{
					Debug.LogWarning("不满足种植条件 跳出教程");
					Destroy(gameObject);
				}
				break;
			case 3:
				if (CheckStep3CanBePlay())
				{
					GuideStep3();
                    ((TinyFarmHallView)popupMediator.GetPanel(PanelKeys.Hall)).ReturnXiaoMaiPlant().localScale = Vector3.zero;
                    
                }
                else if (farmland.stateCode == (int)FarmlandState.WORK_DONE)
                {
                    // A plot that already finished growing skips the speed-up and goes straight to
                    // harvest.
                    GuideStep4(); 
                    ((TinyFarmHallView)popupMediator.GetPanel(PanelKeys.Hall)).ReturnXiaoMaiPlant().localScale = Vector3.zero;

                } 
                else
				{
					Debug.LogWarning("不满足加速条件 跳出教程");
					Destroy(gameObject);
				}
				break;
			case 4:
				if (CheckStep4CanBePlay())
				{
					GuideStep4();
                    ((TinyFarmHallView)popupMediator.GetPanel(PanelKeys.Hall)).ReturnXiaoMaiPlant().localScale = Vector3.zero;
                }
                else
				{
					Debug.LogWarning("不满足收获条件 跳出教程");
					Destroy(gameObject);
				}
				break;
			// Steps 5 and 6 both restart at step 5, because step 6 points into the order form that
			// step 5's click opens; here the plant is kept visible.
			case 5:
			case 6:
                ((TinyFarmHallView)popupMediator.GetPanel(PanelKeys.Hall)).ReturnXiaoMaiPlant().localScale = Vector3.one;
                GuideStep5();
				break;
			default:
				break;
		}
		// SetParent appends the overlay as the canvas's last child, so it draws above panels
		// already on the canvas.
		transform.SetParent(Canvas);
	}

	public override void OnPause()
	{
		// On pause the panel asks to be closed by dispatching ViewClose with itself.
		eventDispatcher.Dispatch(ViewClose, this);
	}
    #region GuideSteps

    //点击土地
    public void GuideStep1()
    {
        Debug.LogWarning("进入教程步骤一");
        ShowStep(Step1);
        Button Btn = totalStep.Find("Button").GetComponent<Button>();

        Finger.transform.localPosition = new Vector3(50f, -345f);
        // The button goes to the plant's world position so the tap lands where the plant is drawn.
        Btn.transform.position = ((TinyFarmHallView)popupMediator.GetPanel(PanelKeys.Hall)).ReturnXiaoMaiPlant().position;
        // One click records ClickIdlePlant, opens the plant info panel for the farmland and moves
        // on to step 2.
        Btn.onClick.AddListener(() =>
        {
            eventDispatcher.Dispatch(SetGuideStep, (int)HallConst.GuideStep.ClickIdlePlant);
            Step1Call();
            GuideStep2();
        });
    }
    void Step1Call()
    {
        contextDispatcher.Dispatch(FarmEventType.HallOpenPlantInfoPanel, farmland);
    }
    //点击种植
    public void GuideStep2()
    {
        Debug.LogWarning("进入教程步骤二");
        ShowStep(Step2);
        // Moves the overlay back to the end of the canvas's children so it draws over the info
        // panel just opened.
        SetAsLastPanel();
        SetCanvasGroup();
        Finger.transform.localPosition = new Vector3(50f,70f);

        // Clones the info panel's ProduceBtn into the current step and clears the clone's runtime
        // listeners so its tap runs only the guide's handler.
        var btn = Instantiate(((PlantPlantInfoPanelView)popupMediator.GetPanel(PanelKeys.PlantPlantInfoPanel)).ProduceBtn.gameObject);
        btn.transform.SetParent(totalStep, false);
        btn.transform.position = ((PlantPlantInfoPanelView)popupMediator.GetPanel(PanelKeys.PlantPlantInfoPanel)).ProduceBtn.transform.position;
        btn.GetComponent<Button>().onClick.RemoveAllListeners();
        btn.GetComponent<Button>().onClick.AddListener(() =>
        {
            eventDispatcher.Dispatch(SetGuideStep, (int)HallConst.GuideStep.SetFirstPlantGrowing);
            eventDispatcher.Dispatch(AudioType.ButtonSound);
            Step2Call();
            // Hiding the clone after one tap stops a second plant request.
            btn.gameObject.SetActive(false);
        });
        // The Finger is placed 80 units right of the clone, replacing the local placement made
        // earlier in this method.
        Finger.transform.position = btn.transform.position + new Vector3(80f, 0, 0);
        // The step's own Button is hidden because the clone is the tap target here.
        totalStep.Find("Button").gameObject.SetActive(false);
    }
    void Step2Call()
    {
        contextDispatcher.Dispatch(FarmEventType.HallHideTotalActiveInfoPanel);
        
        // Plant request for farmland id 1 paid in coin, with the id fixed rather than read from
        // farmland.
        contextDispatcher.Dispatch(FarmEventType.FarmlandPlantRequest, new object[]{1, PropId.Coin});
    }
    //点击加速按钮
    public void GuideStep3()
    {
        Debug.LogWarning("进入教程步骤三");
        ShowStep(Step3);
        Button Btn = totalStep.Find("Button").GetComponent<Button>();

        Finger.transform.localPosition = new Vector3(80f, -260f);
        // Static flag on PlantView, set true for the speed-up step and set back to false by steps
        // 4 and 5.
        PlantView.SendGrowFinish = true;
        Silder.gameObject.SetActive(true);
        Btn.transform.position = ((TinyFarmHallView)popupMediator.GetPanel(PanelKeys.Hall)).ReturnXiaoMaiPlant().position;
        // Once CopySlider is set, Update copies its fill and text onto Silder every frame.
        CopySlider = ((TinyFarmHallView)popupMediator.GetPanel(PanelKeys.Hall)).ReturnXiaoMaiSlider();
        // Each state-3 update shows this step again; the button keeps a single listener.
        Btn.onClick.RemoveAllListeners();
        Btn.onClick.AddListener(() =>
        {
            eventDispatcher.Dispatch(SetGuideStep, (int)HallConst.GuideStep.UseBoosterToSpeedUp);
            Step3Call();
        });
    }
    void Step3Call()
    {
        // Speed-up request for farmland id 1 paid with Energy.
        contextDispatcher.Dispatch(FarmEventType.FarmlandSingelPlantGrowingSpeedUpRequest, new object[] { 1, PropId.Energy });
    }
    //收获
    public void GuideStep4()
    {
        Debug.LogWarning("进入教程步骤四");
        ShowStep(Step4);
        PlantView.SendGrowFinish = false;
        Button Btn = totalStep.Find("Button").GetComponent<Button>();
        Finger.transform.localPosition = new Vector3(80f, -260f);
        Btn.transform.position = ((TinyFarmHallView)popupMediator.GetPanel(PanelKeys.Hall)).ReturnXiaoMaiPlant().position;
        // Shown from each state-6 update and from the grow-complete event; the button keeps a single
        // listener.
        Btn.onClick.RemoveAllListeners();
        Btn.onClick.AddListener(() =>
        {
            eventDispatcher.Dispatch(StartHarvestStateCheck);//因动画导致 进入教程是已经在播放动件 进不去检查方法 就在这里重启检查
            eventDispatcher.Dispatch(SetGuideStep, (int)HallConst.GuideStep.HarvestFirstPlant);
            ((TinyFarmHallView)popupMediator.GetPanel(PanelKeys.Hall)).ReturnXiaoMaiPlant().localScale = Vector3.one;
            Step4Call();
        });
    }

    void Step4Call()
    {
        // Harvest request for farmland id 1.
        contextDispatcher.Dispatch(FarmEventType.FarmlandHarvestPlantRequest, 1);
    }
    //打开订单
    public void GuideStep5()
    {
        Debug.LogWarning("进入教程步骤五");

        ShowStep(Step5);
        SetCanvasGroup();
        Button Btn = totalStep.Find("Button").GetComponent<Button>();
        Btn.transform.position = ((TinyFarmBtnView)popupMediator.GetPanel(PanelKeys.HallBtnPanel)).SellPlant.transform.position;
        PlantView.SendGrowFinish = false;
        // The Finger stays hidden until SetStep5BtnPostion reads SellPlant's position again 0.1 s
        // later and places it.
        Finger.gameObject.SetActive(false);
        Invoke("SetStep5BtnPostion", .1f);
        // One click records ClickOrderFormBtn, opens the order form and moves on to step 6.
        Btn.onClick.AddListener(() =>
        {
            eventDispatcher.Dispatch(SetGuideStep, (int)HallConst.GuideStep.ClickOrderFormBtn);
            Step5Call();
            GuideStep6();
        });
    }
    void SetStep5BtnPostion()
	{
        Finger.gameObject.SetActive(true);
        Button Btn = totalStep.Find("Button").GetComponent<Button>();
        Btn.transform.position = ((TinyFarmBtnView)popupMediator.GetPanel(PanelKeys.HallBtnPanel)).SellPlant.transform.position;
        // The Finger sits 30 right and 70 up from the button, in local coordinates.
        Finger.transform.localPosition = Btn.transform.localPosition + new Vector3(30f, 70);
    }

    void Step5Call()
    {
        contextDispatcher.Dispatch(FarmEventType.HallOpenOrderFormInfoPanel);
    }

    public void GuideStep6()
    {
        Debug.LogWarning("进入教程步骤六");

        ShowStep(Step6);
        Button Btn = totalStep.Find("Button").GetComponent<Button>();
        SetCanvasGroup();
        Finger.gameObject.SetActive(false);

        // After 0.1 s the overlay returns to the top of the canvas, above the order form opened in
        // step 5; after 0.3 s SetFingerPostion starts looking for the order entry.
        Invoke("SetFingerPostion", .3f);
        Invoke("SetAsLastPanel", .1f);

        Btn.onClick.AddListener(() =>
        {
            ((TinyFarmHallView)popupMediator.GetPanel(PanelKeys.Hall)).ReturnXiaoMaiPlant().localScale = Vector3.one;
            // Restores the real order's SellBtn to full scale, but only when the XiaoMai order
            // entry exists.
            Transform t = ((OrderFormInfoPanelView)popupMediator.GetPanel(PanelKeys.OrderFormInfoPanel)).ReturnXiaoMaiOrder();
            if(t != null)
            {
                t.Find("BG/SellBtn").localScale = Vector3.one;
            }
            
            // The guide is marked complete before the overlay destroys itself.
            eventDispatcher.Dispatch(SetGuideStep, (int)HallConst.GuideStep.GuideComplete);
            Destroy(gameObject);
        });
    }

    private void SetAsLastPanel()
    {
        transform.SetParent(Canvas);
        transform.SetAsLastSibling();
    }

    /// <summary>
    /// Retries every 0.1 s until the order form returns the XiaoMai order entry, then points the
    /// Finger at its SellBtn.
    /// </summary>
    private void SetFingerPostion()
    {
        Transform t = ((OrderFormInfoPanelView)popupMediator.GetPanel(PanelKeys.OrderFormInfoPanel)).ReturnXiaoMaiOrder();
        if (t == null)
        {
            Invoke("SetFingerPostion", .1f);
        }
        else
        {
            Finger.transform.position = t.Find("BG/SellBtn").position + new Vector3(40, -40, 0);
            Finger.gameObject.SetActive(true);

            // Clones the order entry into Step6 at the same world position; as first sibling it
            // draws behind the step's other children.
            GameObject go = Instantiate(t.gameObject);
            go.transform.SetParent(Step6);
            go.transform.position = t.position;
            go.transform.localScale = Vector3.one;
            go.transform.SetAsFirstSibling();
        }
    }

    #endregion
    /// <summary>
    /// Lets the overlay take clicks and raycasts; without a CanvasGroup nothing changes.
    /// </summary>
    void SetCanvasGroup()
    {
        if (transform.GetComponent<CanvasGroup>())
        {
            transform.GetComponent<CanvasGroup>().interactable = true;
            transform.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
    }

    /// <summary>
    /// Keeps one step visible at a time; on the first call totalStep is null, so nothing is hidden.
    /// </summary>
    void ShowStep(Transform step) 
    {
        if (totalStep != null) 
        {
            totalStep.gameObject.SetActive(false);
        }
        totalStep = step;
        totalStep.gameObject.SetActive(true);
    }

    /// <summary>
    /// Step 1 needs an idle plot and enough coin; for example, a cost of 10 with 9 coins fails and
    /// Init destroys the overlay.
    /// </summary>
    bool CheckStep12CanBePlay()
    {
        if (farmland.stateCode != (int)FarmlandState.IDLE)
        {
            return false;
        }
        if (playerManager.player.coin < farmland.cost)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Speed-up needs a growing plot (HEALTHY_WORKING) and an energy value that isn't negative.
    /// </summary>
    bool CheckStep3CanBePlay()
    {
        if (farmland.stateCode != (int)FarmlandState.HEALTHY_WORKING)
        {
            return false;
        }
        if (playerManager.player.energy < 0)
        {
            return false;
        }
        return true;
    }

    bool CheckStep4CanBePlay()
    {
        if (farmland.stateCode != (int)FarmlandState.WORK_DONE)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Copies child 0's image fill and child 1's text from CopySlider each frame while Silder is
    /// active; nothing happens while CopySlider is null.
    /// </summary>
    private void Update()
    {
        if (Silder.gameObject.activeInHierarchy)
        {
            if (CopySlider != null)
            {
                Silder.GetChild(0).GetComponent<Image>().fillAmount = CopySlider.GetChild(0).GetComponent<Image>().fillAmount;
                Silder.GetChild(1).GetComponent<Text>().text = CopySlider.GetChild(1).GetComponent<Text>().text;
            }
        }
    }
}
