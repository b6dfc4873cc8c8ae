/*
 * Shows the daily quest list as a pool of rows under QuestContent and reports taps through its
 * dispatcher. Opening the panel hides the list and asks for progress. InitPanel fills rows in list
 * order, reusing existing children and instantiating the template only for extra quests. Passed
 * quests get a repeating shake, and every tween of it is kept in allRotateTween so that redraws
 * and hiding can kill it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class DailyQuestInfoPanelView : CashOutUIBaseView {
    public Transform QuestContent;
    public GameObject SingleQuest;
    public Sprite BtnState_DoRequest;
    public Sprite BtnState_Wait;
    public Sprite BtnState_TakeReward;

    [HideInInspector]
    public string GetTaskRewardEvent = "DailyQuestInfoPanelView_GetTaskRewardEvent";

    [HideInInspector]
    public string GetDailyRequestRequest = "DailyQuestInfoPanelView_GetDailyRequestRequest";

    /// <summary>
    /// The last list drawn; the mediator replaces it and finds rows by their index in it.
    /// </summary>
    public List<DailyQuestClass> allQuest = new List<DailyQuestClass> ();
    Color greenOutLine = new Color (81 / 255f, 118 / 255f, 12 / 255f);
    Color redOutLine = new Color (135 / 255f, 50 / 255f, 16 / 255f);
    /// <summary>
    /// Holds every step of every shake cycle, so Kill stops a loop wherever it is.
    /// </summary>
    List<Tween> allRotateTween = new List<Tween> {};
    public override void OpenPanel () {
        base.OpenPanel ();
        QuestContent.gameObject.SetActive (false);
        dispatcher.Dispatch (GetDailyRequestRequest);
    }

    /// <summary>
    /// Slides BG from y -1500 up to -170 over 0.5 s each time the object is enabled.
    /// </summary>
    void OnEnable () {
        transform.Find ("BG").localPosition = new Vector3 (0, -1500, 0);
        transform.Find ("BG").DOLocalMoveY (-170, 0.5f);
    }

    public void InitPanel (List<DailyQuestClass> allQuest) {
        foreach (var tween in allRotateTween) {
            tween?.Kill ();
        }
        allRotateTween.Clear ();
        this.allQuest = allQuest;
        // Spare rows stay in the hierarchy at zero scale, so a later redraw can reuse them.
        for (int i = 0; i < QuestContent.childCount; i++) {
            QuestContent.GetChild (i).localScale = Vector3.zero;
        }

        // Example: with 3 children and 5 quests, rows 3 and 4 are instantiated; with 5 children
        // and 3 quests, rows 3 and 4 stay hidden.
        for (int i = 0; i < allQuest.Count; i++) {
            if (i > QuestContent.childCount - 1) {
                var quest = GameObject.Instantiate (SingleQuest);
                quest.transform.SetParent (QuestContent);
                quest.gameObject.SetActive (true);
            }
            QuestContent.GetChild (i).localScale = Vector3.one;
            SetQuestInfo (QuestContent.GetChild (i).Find ("BG"), allQuest[i]);
        }
        QuestContent.gameObject.SetActive (true);
        QuestContent.GetComponent<RectTransform> ().anchoredPosition3D = Vector3.zero;
    }

    /// <summary>
    /// Rows are reused, so listeners, rotation and text visibility are reset before the
    /// state-specific setup. The slider fill is current over required progress, so 3 of 5 gives
    /// 0.6.
    /// </summary>
    void SetQuestInfo (Transform trans, DailyQuestClass quest) {
        trans.Find ("QuestSprite").GetComponent<Image> ().sprite = Resources.Load<Sprite> (quest.imagePath);
        trans.Find ("QuestSprite").GetComponent<Image> ().SetNativeSize ();
        trans.Find ("ProgressSlider/Slider").GetComponent<Image> ().fillAmount = (float) quest.currentProgress / (float) quest.requireProgress;
        trans.Find ("QuestInfo").GetComponent<Text> ().text = quest.questName;
        trans.Find ("ProgressText").GetComponent<Text> ().text = $"{quest.currentProgress}/{quest.requireProgress}";
        trans.Find ("QuestState/Text").gameObject.SetActive (true);
        trans.Find ("QuestState").GetComponent<Button> ().onClick.RemoveAllListeners ();
        trans.Find ("QuestState").localEulerAngles = Vector3.zero;
        // The closure holds the quest object from this redraw.
        trans.Find ("QuestState").GetComponent<Button> ().onClick.AddListener (() => { QuestBtnClick (quest); });
        switch (quest.questState) {
            case (int) QuestState.not_pass:
                trans.Find ("QuestState").GetComponent<Image> ().sprite = BtnState_DoRequest;
                trans.Find ("QuestState/Text").GetComponent<Text> ().text = R.strings.dailyQuest_doQuest;
                trans.Find ("QuestState/Text").GetComponent<Outline> ().effectColor = redOutLine;
                break;
            case (int) QuestState.pass:
                trans.Find ("QuestState").GetComponent<Image> ().sprite = BtnState_TakeReward;
                trans.Find ("QuestState/Text").GetComponent<Text> ().text = R.strings.dailyQuest_takeReward;
                trans.Find ("QuestState/Text").GetComponent<Outline> ().effectColor = greenOutLine;
                RotateAction (trans.Find ("QuestState"));
                break;
            case (int) QuestState.reward:
                trans.Find ("QuestState").GetComponent<Image> ().sprite = BtnState_Wait;
                trans.Find ("QuestState/Text").gameObject.SetActive (false);
                // A rewarded row keeps no click listener; QuestBtnClick checks the state as well.
                trans.Find ("QuestState").GetComponent<Button> ().onClick.RemoveAllListeners ();
                break;
        }
        trans.Find ("Reward/Count").GetComponent<Text> ().text = "x" + quest.reward.count;
    }

    void QuestBtnClick (DailyQuestClass quest) {
        if (quest.questState != (int) QuestState.reward) {
            dispatcher.Dispatch (GetTaskRewardEvent, quest);
        }
    }

    /// <summary>
    /// Waits 2 s, then swings the button to 20, -35, 10, -15 and 0 degrees over 0.7 s in total, and
    /// starts again. Each cycle adds five tweens to allRotateTween until InitPanel or OnHide clears
    /// it.
    /// </summary>
    void RotateAction (Transform btn) {
        var rotate = btn.DOLocalRotate (new Vector3 (0, 0, 20), 0.1f)
            .SetDelay (2)
            .OnComplete (() => {
                var tween = btn.DOLocalRotate (new Vector3 (0, 0, -35), 0.15f)
                    .OnComplete (() => {
                        var tween2 = btn.DOLocalRotate (new Vector3 (0, 0, 10), 0.15f)
                            .OnComplete (() => {
                                var tween3 = btn.DOLocalRotate (new Vector3 (0, 0, -15), 0.15f)
                                    .OnComplete (() => {
                                        var tween4 = btn.DOLocalRotate (new Vector3 (0, 0, 0), 0.15f)
                                            .OnComplete (() => {
                                                RotateAction (btn);
                                            });
                                        allRotateTween.Add (tween4);

                                    });
                                allRotateTween.Add (tween3);
                            });
                        allRotateTween.Add (tween2);
                    });
                allRotateTween.Add (tween);
            });
        allRotateTween.Add (rotate);
    }

    public override void OnHide () {
        // The shake loops stop with the panel; InitPanel starts them again when it reopens.
        foreach (var tween in allRotateTween) {
            tween?.Kill ();
        }
        allRotateTween.Clear ();
        // Asks for progress again on hide; the mediator ignores the reply if the panel is inactive
        // by then.
        dispatcher.Dispatch (GetDailyRequestRequest);
        base.OnHide ();
    }

}
