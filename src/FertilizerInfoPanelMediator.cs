/*
 * Drives the booster quest panel. It asks for the quest list when the view opens, sorts the result
 * for display, and routes each button click by quest state to a reward claim, a rewarded ad, or
 * nothing. Success events update the matching quest in the view's allQuest list in place and
 * redraw it. It also caches the canvas and the hall's warehouse transform for the reward fly
 * animation.
 */
using System.Linq;
using DG.Tweening;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FertilizerInfoPanelMediator : EventMediator
{
    [Inject]
    public FertilizerInfoPanelView view { get; set; }

    [Inject]
    public AdsServiceLike serviceLike { get; set; }

    /// <summary> 弹窗中介 </summary>
    [Inject]
    public PopupMediator popupMediator { get; set; }

    /// <summary> 仓库坐标 </summary>
    Transform wareHousetransfrom { get; set; }

    /// <summary> canvas </summary>
    Transform Canvas { get; set; }

    public override void OnRegister()
    {
        view.Init();
        dispatcher.AddListener(FarmEventType.BoosterGetQuestComplete, BoosterGetQuestComplete);
        dispatcher.AddListener(FarmEventType.BoosterCompleteQuestSuccess, BoosterCompleteQuestSuccess);
        dispatcher.AddListener(FarmEventType.BoosterGetQuestRewardSuccess, BoosterGetQuestRewardSuccess);
        view.dispatcher.AddListener(AudioType.ButtonSound, PlayBtnSound);
        view.dispatcher.AddListener(FertilizerInfoPanelView.GetAllBoosterQuest, GetAllBoosterQuest);
        view.dispatcher.AddListener(FertilizerInfoPanelView.ClickBtnEvent, DoQuestEvent);
        // Looked up once at registration, so the hall panel must already be reachable through
        // popupMediator; PlayGetRewardAnimation flies its icon to this transform.
        wareHousetransfrom = popupMediator.GetPanel<TinyFarmHallView>(PanelKeys.Hall).WareHouse.transform;
        Canvas = popupMediator.Canvas;
    }

    void GetAllBoosterQuest()
    {
        dispatcher.Dispatch(FarmEventType.BoosterGetQuestRequest);
    }

    void DoQuestEvent(IEvent data)
    {
        DailyQuestClass quest = (DailyQuestClass)data.data;
        // The click sound plays before the state checks, so even ignored clicks on rewarded quests
        // make a sound.
        PlayBtnSound();
        if (quest.questState == (int)QuestState.reward) { return; }
        // A passed quest is claimed directly by id, with no ad.
        if (quest.questState == (int)QuestState.pass)
        {
            dispatcher.Dispatch(FarmEventType.BoosterGetQuestRewardRequset, quest.id);
            return;
        }
        // Any other state, including not_pass, first plays a rewarded ad; the completion request
        // goes out only when ShowRewarded invokes this callback.
        serviceLike.ShowRewarded(EventSource.BoosterReward, () =>
        {
            dispatcher.Dispatch(FarmEventType.BoosterCompleteQuestRequest, quest.id);
        });
    }

    void BoosterGetQuestComplete(IEvent data)
    {
        List<DailyQuestClass> allQuest = (List<DailyQuestClass>)data.data;
        allQuest = OrderAllQuest(allQuest);
        view.InitPanel(allQuest);
    }

    void BoosterCompleteQuestSuccess(IEvent data)
    {
        DailyQuestClass quest = (DailyQuestClass) data.data;
        // Quests are matched by questName rather than id, and only the first match is updated; the
        // list is not re-sorted, so rows keep their positions until the next full fetch.
        foreach (DailyQuestClass q in view.allQuest)
        {
            if (q.questName == quest.questName)
            {
                q.questState = (int)QuestState.pass;
                break;
            }
        }
        view.InitPanel(view.allQuest);
    }

    void BoosterGetQuestRewardSuccess(IEvent data)
    {
        DailyQuestClass quest = (DailyQuestClass)data.data;
        foreach (DailyQuestClass q in view.allQuest)
        {
            if (q.questName == quest.questName)
            {
                q.questState = (int)QuestState.reward;
                break;
            }
        }
        FarmLandNotice.ShowNotice(R.strings.booster_getRewardSuccess, Vector3.zero);
        view.InitPanel(view.allQuest);
    }

    /// <summary>
    /// Groups quests as pass, then not_pass, then reward, each by ascending id. Example: reward id
    /// 1, not_pass id 3, pass id 5 and pass id 2 become 2, 5, 3, 1. A quest whose state is none of
    /// the three is dropped from the result.
    /// </summary>
    List<DailyQuestClass> OrderAllQuest(List<DailyQuestClass> allQuest)
    {
        List<DailyQuestClass> passQuest= allQuest.FindAll(p=>p.questState==(int)QuestState.pass).OrderBy(p=>p.id).ToList();
        List<DailyQuestClass> processingQuest = allQuest.FindAll(p => p.questState == (int)QuestState.not_pass).OrderBy(p=>p.id).ToList();
        List<DailyQuestClass> finishedQuest = allQuest.FindAll(p=>p.questState==(int)QuestState.reward).OrderBy(p=>p.id).ToList();
        allQuest = new List<DailyQuestClass>();
        allQuest.AddRange(passQuest);
        allQuest.AddRange(processingQuest);
        allQuest.AddRange(finishedQuest);
        return allQuest;
    }
    /// <summary>
    /// Flies a booster icon from start to the warehouse over 0.8 seconds and destroys it on
    /// arrival. The Canvas and the warehouse are cached in OnRegister, so this must not run before
    /// registration.
    /// </summary>
    public void PlayGetRewardAnimation(Transform start)
    {
        GameObject item = GameObject.Instantiate(Resources.Load<GameObject>("TinyFarm/Prefab/PlantPrefab"));
        item.transform.SetParent(Canvas);
        // SetParent keeps the world scale, so the local scale is reset to one after parenting.
        item.transform.localScale = Vector3.one;
        item.transform.position = start.position;
        item.GetComponent<Image>().sprite = Resources.Load<Sprite>("TinyFarm/Sprite/booster");
        item.GetComponent<Image>().SetNativeSize();
        // Keeps the flying icon from catching clicks meant for the UI beneath it.
        item.GetComponent<Image>().raycastTarget = false;
        item.transform.DOMove(wareHousetransfrom.transform.position, 0.8f).SetEase(Ease.Linear).OnComplete(() => { GameObject.Destroy(item); });
    }

    void PlayBtnSound()
    {
        dispatcher.Dispatch(FarmEventType.AudioPlayBtnSound);
    }
}
