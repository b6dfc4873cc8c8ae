/*
 * Drives the daily quest panel: button events from the view become quest requests on the context
 * dispatcher, and each success event comes back as a re-sorted list that the view redraws. A claim
 * goes out only for a quest in the pass state, and only if the short cooldown allows it. A
 * daily-quest-type quest that is not yet passed is advanced through a rewarded ad first. A
 * successful claim also plays a coin burst from the row's button to the hall panel's coin counter.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using System.Collections;
using System.Linq;
using DG.Tweening;

public class DailyQuestInfoPanelMediator : CashOutUIBaseMediator {
    [Inject]
    public DailyQuestInfoPanelView view { get; set; }

    [Inject]
    public PopupMediator popupMediator { get; set; }

    Transform coinTextTransfrom;

    /// <summary>
    /// The earliest timestamp after which the next claim may go out; each accepted claim moves it
    /// forward by requestCDTime.
    /// </summary>
    int requestReadyTime = 0;
    int requestCDTime = 1;

    public override void OnRegister () {
        view.Init ();
        view.dispatcher.AddListener (view.GetTaskRewardEvent, GetTaskRewardRequest);
        view.dispatcher.AddListener (view.GetDailyRequestRequest, GetDailyRequestRequest);
        view.dispatcher.AddListener (AudioType.ButtonSound, PlayBtnSound);

        dispatcher.AddListener (FarmEventType.DailyQuestGetProgressSuccess, DailyQuestGetProgressSuccess);
        dispatcher.AddListener (FarmEventType.DailyQuestGetRewardSuccess, DailyQuestGetRewardSuccess);
        dispatcher.AddListener (FarmEventType.DailyQuestUpdateProgressSuccess, DailyQuestUpdateProgressSuccess);

        // CoinEffect flies coins to this transform, so OnRegister must have run before any claim
        // succeeds.
        coinTextTransfrom = popupMediator.GetPanel<TinyFarmBtnView> (PanelKeys.HallBtnPanel).CoinCount.transform;
    }


    /// <summary>
    /// Picks the action by state. A pass quest claims its reward. A not_pass quest of the daily
    /// quest function type runs a rewarded ad, whose callback asks for a progress update; any other
    /// not_pass quest closes the panel. A reward quest does nothing.
    /// </summary>
    void GetTaskRewardRequest (IEvent data) {
        PlayBtnSound ();
        var quest = data.data as DailyQuestClass;
        if (quest.questState == (int) QuestState.pass) {
            if (CheckRequestCDTime ())
                dispatcher.Dispatch (FarmEventType.DailyQuestGetRewardRequest, quest);
        } else if (quest.questState == (int) QuestState.not_pass) {
            if (quest.funcType == (int) RequestType.DailyQuest) {
                adsService.ShowRewarded (EventSource.DailyQuestReward, () => {
                    dispatcher.Dispatch (FarmEventType.DailyQuestUpdateProgressRequest, quest);
                });
                return;
            } else {
                view.Hide ();
            }
        }
    }

    /// <summary>
    /// Passes only when the current timestamp is strictly greater than requestReadyTime. Example: a
    /// call accepted at 100 sets 101, so a call at 101 is refused and one at 102 passes.
    /// </summary>
    bool CheckRequestCDTime () {
        int now = StringUtils.GetTimeStamp ();
        if (now > requestReadyTime) {
            requestReadyTime = now + requestCDTime;
            return true;
        }
        return false;
    }

    void GetDailyRequestRequest () {
        dispatcher.Dispatch (FarmEventType.DailyQuestGetProgressRequest);
    }

    void DailyQuestGetProgressSuccess (IEvent data) {
        // Drops the reply while the panel is not shown, since OnHide asks for progress again after
        // the panel closes.
        if (!view.gameObject.activeInHierarchy) {
            return;
        }
        var allQuest = (List<DailyQuestClass>) data.data;
        allQuest = OrderAllQuest (allQuest);
        view.InitPanel (allQuest);
    }

    void DailyQuestGetRewardSuccess (IEvent data) {
        var rewardQuest = data.data as DailyQuestClass;
        // Rows follow the order of view.allQuest, so the index must be read before the list is
        // re-sorted below.
        var rowIndex = view.allQuest.FindIndex (p => p.questName == rewardQuest.questName);
        dispatcher.Dispatch (FarmEventType.AudioPlayGetRewardSound);
        StartCoroutine (CoinEffect (view.QuestContent.GetChild (rowIndex).Find ("BG/QuestState")));
        // Swaps in the server's copy of the quest; the break leaves the loop right after the list
        // changes.
        foreach (var q in view.allQuest) {
            if (q.questName == rewardQuest.questName) {
                view.allQuest.Remove (q);
                view.allQuest.Add (rewardQuest);
                break;
            }
        }
        view.allQuest = OrderAllQuest (view.allQuest);
        view.InitPanel (view.allQuest);
    }

    void DailyQuestUpdateProgressSuccess (IEvent data) {
        var rewardQuest = data.data as DailyQuestClass;
        foreach (var q in view.allQuest) {
            if (q.questName == rewardQuest.questName) {
                view.allQuest.Remove (q);
                view.allQuest.Add (rewardQuest);
                break;
            }
        }
        view.allQuest = OrderAllQuest (view.allQuest);
        view.InitPanel (view.allQuest);
    }

    /// <summary>
    /// Builds a new list: passed quests, then in-progress quests, then rewarded quests, each group
    /// ordered by id. Example: id 1 reward, id 2 not_pass and id 3 pass give the order 3, 2, 1. A
    /// quest in any other state is left out.
    /// </summary>
    List<DailyQuestClass> OrderAllQuest (List<DailyQuestClass> allQuest) {
        var processingQuest = allQuest.FindAll (p => p.questState == (int) QuestState.not_pass).OrderBy (p => p.id).ToList ();
        var passQuest = allQuest.FindAll (p => p.questState == (int) QuestState.pass).OrderBy (p => p.id).ToList ();
        var finishedQuest = allQuest.FindAll (p => p.questState == (int) QuestState.reward).OrderBy (p => p.id).ToList ();
        allQuest = new List<DailyQuestClass> ();
        allQuest.AddRange (passQuest);
        allQuest.AddRange (processingQuest);
        allQuest.AddRange (finishedQuest);
        return allQuest;
    }

    /// <summary>
    /// Spawns ten coins at the origin, one every 0.01 s. Each grows to half scale and drifts up to
    /// 50 local units over 0.2 s. All ten then fly to the coin counter over 0.2 to 0.7 s and are
    /// destroyed on arrival; raycastTarget is off so they don't block taps.
    /// </summary>
    IEnumerator CoinEffect (Transform origin) {
        List<GameObject> coinList = new List<GameObject> ();
        for (int i = 0; i < 10; i++) {
            GameObject coin = GameObject.Instantiate (Resources.Load<GameObject> ("TinyFarm/Prefab/CoinPrefab"));
            coin.transform.SetParent (popupMediator.Canvas);
            coin.transform.localScale = Vector3.zero;
            coin.transform.position = origin.position;
            coin.transform.DOScale (new Vector3 (0.5f, 0.5f, 0.5f), 0.2f).SetEase (Ease.OutBack);
            coin.transform.DOLocalMove (coin.transform.localPosition +
                new Vector3 (UnityEngine.Random.Range (-50, 50),
                    UnityEngine.Random.Range (-50, 50)), 0.2f);
            coin.GetComponent<Image> ().raycastTarget = false;
            coinList.Add (coin);
            yield return new WaitForSeconds (0.01f);
        }
        foreach (var coin in coinList) {
            coin.transform.DOMove (coinTextTransfrom.transform.position, 0.2f + Random.Range (0f, 0.5f))
                .SetEase (Ease.Linear)
                .OnComplete (() => {
                    Object.Destroy (coin);
                });
        }
    }
}
