/*
 * Runs the farm hall screen. Button taps become a button sound plus string-keyed events on the
 * injected dispatcher. Timed animations run a delivery truck loop, a chest reveal, harvest
 * fly-outs and a pooled construction marker. The truck cycles from DoCarAction (drive in, show the
 * button, wait) to CarDisapperAction (drive off, queue the next arrival) and back. Invoke timers
 * and the noNextNewCar and isCarDisapperaing flags coordinate the loop, and StartNewCar and
 * ResetCarState restart it from outside. The five click handlers are attached only in Init.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Zalrevik;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class TinyFarmHallView : Panel
{
    /// <summary>
    /// These event keys are public serialized fields, so a value saved in the scene or prefab
    /// overrides the initializer; whoever listens must use the same string.
    /// </summary>
    [HideInInspector]
    public string ClickWareHouseEvent = "TinyFarmUIMainView_ClickWareHouseEvent";

    [HideInInspector]
    public string ClickGlobalSpeedUpEvent = "TinyFarmUIMainView_ClickGlobalSpeedUpEvent";

    [HideInInspector]
    public string ClickTouCaiEvent = "TinyFarmUIMainView_ClickTouCaiEvent";

    [HideInInspector]
    public string ClickDogHouseEvent = "TinyFarmUIMainView_ClickDogHouseEvent";

    [HideInInspector]
    public string ClickCarEvent = "TinyFarmUIMainView_ClickCarEvent";

    [HideInInspector]
    public string ClickChestEvent = "TinyFarmUIMainView_ClickChestEvent";

    public Button WareHouse;

    public Button DaoCaoRen;

    public Button DogHouse;

    public Button CarBtn;

    public Button ChestBtn;

    /// <summary>
    /// Animated truck; its child named "car" holds the Image whose sprite switches between
    /// EmptyCar, FullCar and LeaveCar.
    /// </summary>
    public Transform ActionCar;

    [Inject]
    public IEventDispatcher dispatcher { get; set; }

    [Inject]
    public GameDefManager defManager { get; set; }

    [Inject]
    public PlayerManager playerManager { get; set; }

    private Player _player;

    private List<GameObject> buildPrefabList = new List<GameObject>();

    /// <summary>
    /// Truck path: it drives in from 1 to 2, waits hidden at 2, drives to 3, jumps to 4 and leaves
    /// toward 5. These localPositions are copied onto ActionCar, so they line up only when they
    /// share ActionCar's parent space.
    /// </summary>
    public Transform CarPostion1;

    public Transform CarPostion2;

    public Transform CarPostion3;

    public Transform CarPostion4;

    public Transform CarPostion5;

    public RobotActionController RobotController;

    /// <summary>
    /// Set when the truck button is tapped, so the departing truck queues no new arrival; only
    /// StartNewCar and ResetCarState clear it.
    /// </summary>
    private bool noNextNewCar = false;

    public ChestActionController chestController;

    [HideInInspector]
    public string ClickSellPlantEvent = "TinyFarmUIMainView_ClickSellPlantEvent";

    [HideInInspector]
    public string ClickDailyQuestEvent = "TinyFarmUIMainView_ClickDailyQuestEvent";
    [HideInInspector]
    public string ClickInviteFirendEvent = "TinyFarmUIMainView_ClickInviteFirendEvent";

    [HideInInspector]
    public string ClickFertilizerEvent = "TinyFarmUIMainView_ClickFertilizerEvent";

    [HideInInspector]
    public string ClickCalenderEvent = "TinyFarmUIMainView_ClickCalenderEvent";

    [HideInInspector]
    public string ClickIconEvent = "TinyFarmUIMainView_ClickIconEvent";

    public const string UpdateAvatarCoinNumberEvent = "TinyFarmUIMainView_UpdateAvatarCoinNumberEvent";

    public Transform XiaoMaiSlider;

    public Transform XiaoMaiPlant;

    public DoTweenShakeAnimation shakeAnimation;

    public Sprite EmptyCar;

    public Sprite FullCar;

    public Sprite LeaveCar;

    public void Init()
    {
        WareHouse.onClick.AddListener(OnClickWareHouse);
        DaoCaoRen.onClick.AddListener(OnDaoCaoRenBtn);
        DogHouse.onClick.AddListener(OnClickDogHouse);
        CarBtn.onClick.AddListener(OnCarBtn);
        ChestBtn.onClick.AddListener(OnChestBtn);
    }

    public Transform ReturnXiaoMaiSlider()
    {
        if (XiaoMaiSlider != null)
        {
            return XiaoMaiSlider;
        }
        return null;
    }

    public Transform ReturnXiaoMaiPlant()
    {
        if (XiaoMaiPlant != null)
        {
            return XiaoMaiPlant;
        }
        return null;
    }

    //玩家开始侏儒钱对话，5秒后开始新的侏儒钱
    public void StartNewChest()
    {
        // Invoke finds the method by its name when the timer fires, so renaming PlayChestAnimation
        // silently stops the chest. Each call adds another independent timer.
        Invoke("PlayChestAnimation", 5);
    }

    public void PlayChestAnimation()
    {
        Debug.LogWarning(String.Format(R.strings.log_chestremainCount,playerManager.player.chestRemainCount));
        // Stops when the count is zero or negative, so a player with no chests left gets no
        // animation.
        if (playerManager.player.chestRemainCount<=0)
        {
            return;
        }
        // The flag is raised before StartChestAnimation runs; OnChestBtn lowers it again.
        chestController.NextNewChest = true;
        chestController.StartChestAnimation();
    }

    private void OnClickDogHouse()
    {
        dispatcher.Dispatch(ClickDogHouseEvent);
    }

    private void OnChestBtn()
    {
        dispatcher.Dispatch(AudioType.ButtonSound);
        // Lowered before ClickChestEvent goes out, so handlers of the click already see it false.
        chestController.NextNewChest = false;
        dispatcher.Dispatch(ClickChestEvent);
    }

    private void OnCarBtn()
    {
        dispatcher.Dispatch(AudioType.ButtonSound);
        // Disabling the Button component, not its GameObject, ignores further taps while the truck
        // stays visible; the arrival in DoCarAction re-enables it.
        CarBtn.enabled = false;
        noNextNewCar = true;
        dispatcher.Dispatch(ClickCarEvent);
    }

    private void OnClickWareHouse()
    {
        dispatcher.Dispatch(AudioType.ButtonSound);
        dispatcher.Dispatch(ClickWareHouseEvent);
    }

    private void OnDaoCaoRenBtn()
    {
        dispatcher.Dispatch(AudioType.ButtonSound);
        dispatcher.Dispatch(ClickGlobalSpeedUpEvent);
    }

    public void DoCarAction()
    {
        // Nothing is scheduled on this path, so the loop stays stopped until StartNewCar or
        // ResetCarState queues DoCarAction again.
        if (playerManager.player.carRemainCount <= 0)
        {
            Debug.LogWarning(R.strings.log_noRemainCar);
            return;
        }
        ActionCar.gameObject.SetActive(true);
        ActionCar.Find("car").GetComponent<Image>().sprite = EmptyCar;
        ActionCar.transform.localPosition = CarPostion1.localPosition;
        // The drive-in lasts 60% of CarWaitTime, and the parked wait then lasts a full
        // CarWaitTime. With CarWaitTime 10, that is 6 s of motion, then 10 s with the button shown
        // before CarDisapperAction runs.
        ActionCar.transform.DOLocalMove(CarPostion2.localPosition, defManager.gameOptions.CarWaitTime*0.6f).SetEase(Ease.Linear).OnComplete(() => {
            CarBtn.enabled = true;
            CarBtn.gameObject.SetActive(true);
            // The moving sprite is hidden while parked and CarBtn stands in for it; ActionCar
            // stays at CarPostion2, where the departure tween starts.
            ActionCar.gameObject.SetActive(false);
            Invoke("CarDisapperAction", defManager.gameOptions.CarWaitTime);
        });
    }
    /// <summary>
    /// True from the start of CarDisapperAction until its last tween ends; StartNewCar and
    /// ResetCarState check it so they don't begin a second cycle during a departure.
    /// </summary>
    private bool isCarDisapperaing;
    public void CarDisapperAction()
    {
        isCarDisapperaing = true;
        CarBtn.gameObject.SetActive(false);
        ActionCar.gameObject.SetActive(true);
        ActionCar.Find("car").GetComponent<Image>().sprite = FullCar;
        // The departure starts from wherever ActionCar was left, normally CarPostion2. It takes 2
        // s to reach CarPostion3, jumps to CarPostion4 with the leaving sprite, then takes 4 s to
        // reach CarPostion5.
        ActionCar.transform.DOLocalMove(CarPostion3.localPosition, 2.0f).SetEase(Ease.Linear).OnComplete(() => {
            ActionCar.transform.localPosition = CarPostion4.localPosition;
            ActionCar.Find("car").GetComponent<Image>().sprite = LeaveCar;
            ActionCar.transform.DOLocalMove(CarPostion5.localPosition, 4.0f).SetEase(Ease.Linear).OnComplete(() => {
                isCarDisapperaing = false;
                ActionCar.gameObject.SetActive(false);
                // This is the only place an arrival is queued, CarFreshTime seconds later; once
                // the truck has been tapped, the loop ends here.
                if (!noNextNewCar)
                {
                    Invoke("DoCarAction", defManager.gameOptions.CarFreshTime);
                }
            });
        });
    }

    /// <summary>
    /// Restarts the truck loop from nothing: pending arrivals and departures are cancelled first,
    /// and a truck still driving queues the next cycle itself, so only one DoCarAction is ever
    /// queued.
    /// </summary>
    public void StartNewCar()
    {
        noNextNewCar = false;
        CancelInvoke("DoCarAction");
        CancelInvoke("CarDisapperAction");
        if (isCarDisapperaing || ActionCar.gameObject.activeSelf)
        {
            return;
        }
        Invoke("DoCarAction", defManager.gameOptions.CarFreshTime);
    }
    /// <summary>
    /// 重置车的状态
    /// </summary>
    public void ResetCarState()
    {
        noNextNewCar = false;
        CancelInvoke("DoCarAction");
        //假设正在播放消失的动画，则不用管
        // The same holds while the empty truck drives in: its arrival schedules the departure.
        if (isCarDisapperaing || ActionCar.gameObject.activeSelf)
        {
            return;
        }
        // A pending departure means the truck is parked with its button showing, so it leaves at
        // once instead of after the wait. Otherwise nothing is queued, and a fresh arrival is
        // scheduled.
        if (IsInvoking("CarDisapperAction"))
        {
            CancelInvoke("CarDisapperAction");
            CarDisapperAction();
        }
        else
        {
            Invoke("DoCarAction", defManager.gameOptions.CarFreshTime);
        } 
    }

    public void PlayHarvestrAnimation(PlantView plant)
    {

        Transform startPoint = plant.transform;
        // Each harvest loads and instantiates a new copy, which is destroyed when its flight ends;
        // nothing is pooled here.
        GameObject plantPrefab = Instantiate(Resources.Load<GameObject>("TinyFarm/Prefab/PlantPrefab"));
        plantPrefab.transform.SetParent(this.transform);
        plantPrefab.transform.localScale = Vector3.one;
        // Both ends of the flight use world positions, so the move works wherever the plant and
        // the warehouse button sit in the hierarchy. Scale is reset after SetParent, which keeps
        // the world transform and can change local scale.
        plantPrefab.transform.position = startPoint.position;
        plantPrefab.GetComponent<Image>().sprite = Resources.Load<Sprite>(plant.farmland.plantImagePath);
        plantPrefab.GetComponent<Image>().SetNativeSize();
        // With raycastTarget off, the flying image can't catch taps meant for the UI beneath it.
        plantPrefab.GetComponent<Image>().raycastTarget = false;
        plantPrefab.transform.DOMove(WareHouse.transform.position, 0.8f).SetEase(Ease.Linear).OnComplete(() => {
            Destroy(plantPrefab);
        });
    }

    public void StartDaoCaoRenAnimaitonCheck(int globalEnergyRemain)
    {
    }

    public void PlayBuildingPrefab(PlantView plant)
    {
        GameObject prefab = GetBuildingPrefab();
        prefab.gameObject.SetActive(true);
        prefab.transform.SetParent(plant.transform);
        prefab.transform.localScale = Vector3.one;
        prefab.transform.localPosition = Vector3.zero;
        // After 2 s the coroutine hides the marker and returns it to buildPrefabList for reuse.
        StartCoroutine(StopBuildingPrefabPlay(prefab));
    }

    IEnumerator StopBuildingPrefabPlay(GameObject prefab)
    {
        yield return new WaitForSeconds(2);
        prefab.gameObject.SetActive(false);
        buildPrefabList.Add(prefab);
    }

    /// <summary>
    /// Reuses the oldest returned marker when there is one; otherwise it builds a new one under the
    /// FarmList child, and PlayBuildingPrefab then moves it under the plant.
    /// </summary>
    GameObject GetBuildingPrefab()
    {
        GameObject prefab;
        if (buildPrefabList.Count > 0)
        {
            prefab = buildPrefabList[0];
            buildPrefabList.Remove(prefab);
        }
        else
        {
            prefab = Instantiate(Resources.Load<GameObject>("TinyFarm/Prefab/JianZaoZhong"));
            prefab.transform.SetParent(this.transform.Find("FarmList"));
            prefab.transform.localScale = Vector3.one;
        }
        return prefab;
    }

    /// <summary>
    /// Pausing reports the view as closed: ViewClose goes out on the inherited eventDispatcher, not
    /// the injected dispatcher, with the view as payload.
    /// </summary>
    public override void OnPause()
    {
        eventDispatcher.Dispatch(ViewClose,this);
    }

    #region touCai

    private void OnClickTouCai()
    {
        dispatcher.Dispatch(ClickTouCaiEvent);
    }
    private void OnClickSellPlant()
    {
        dispatcher.Dispatch(ClickSellPlantEvent);
    }

    private void OnDailyQuestBtn()
    {
        dispatcher.Dispatch(ClickDailyQuestEvent);
    }

    private void OnInviteFriendBtn()
    {
        dispatcher.Dispatch(ClickInviteFirendEvent);
    }

    private void OnFertilizerBtn()
    {
        dispatcher.Dispatch(ClickFertilizerEvent);
    }

    private void OnCalenderBtn()
    {
        dispatcher.Dispatch(ClickCalenderEvent);
    }

    private void OnClickIcon()
    {
        dispatcher.Dispatch(ClickIconEvent);
    }

    IEnumerator CoinEffect(PlantView plant)
    {
        yield return new WaitForSeconds(0.01f);
    }

    #endregion
}
