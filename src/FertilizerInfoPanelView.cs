/*
 * Renders booster quests as rows in QuestList, growing the row pool from the SingleQuest template
 * as needed and never removing rows. OpenPanel hides every existing row by scaling it to zero and
 * asks for the quest list; InitPanel then scales only the rows it fills back to one. Row buttons
 * send their quest back through ClickBtnEvent, and ChangeBtnState picks each button's art and
 * label from the quest state.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FertilizerInfoPanelView : CashOutUIBaseView
{
    public const string GetAllBoosterQuest = "FertilizerInfoPanelView_GetAllBoosterQuest";
    public const string ClickBtnEvent = "FertilizerInfoPanelView_ClickBtnEvent";
    public Transform QuestList;
    public GameObject SingleQuest;
    public Sprite BtnState_DoRequest;
    public Sprite BtnState_Wait;
    public Sprite BtnState_TakeReward;

    Color redOutLine = new Color(135f / 255f, 50f / 255f, 16f / 255f);
    Color greenOutLine = new Color(81f / 255f, 118f / 255f, 12f / 255f);
    int questCount;
    /// <summary>
    /// The last list passed to InitPanel; the mediator edits its entries and redraws from it.
    /// </summary>
    public List<DailyQuestClass> allQuest;
    /// <summary>
    /// Runs on every enable, sliding BG up from y -1500 to -170 over 0.5 seconds.
    /// </summary>
    void OnEnable()
    {
        transform.Find("BG").localPosition = new Vector3(0, -1500, 0);
        transform.Find("BG").DOLocalMoveY(-170, 0.5f);
    }
    public override void OpenPanel()
    {
        base.OpenPanel();
        QuestList.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        for (int i = 0; i < QuestList.childCount; i++)
        {
            QuestList.GetChild(i).localScale = Vector3.zero;
        }
        dispatcher.Dispatch(FertilizerInfoPanelView.GetAllBoosterQuest);
    }

    public void InitPanel(List<DailyQuestClass> allQuest){
        this.allQuest = allQuest;
        for (int i = 0; i < allQuest.Count; i++)
        {
            // Adds a row only when index i has no existing child, so the pool grows to the largest
            // list ever shown.
            if (i > QuestList.childCount - 1)
            {
                GameObject q = GameObject.Instantiate(SingleQuest);
                q.gameObject.SetActive(true);
                q.transform.SetParent(QuestList);
            }
            DailyQuestClass booster = allQuest[i];
            Transform item = QuestList.GetChild(i).Find("BG");
            QuestList.GetChild(i).localScale = Vector3.one;
            item.Find("QuestInfoFirst").GetComponent<Text>().text = allQuest[i].info;
            item.Find("QuestInfoSecond").GetComponent<Text>().text = allQuest[i].questName;
            ChangeBtnState(item.Find("QuestState"), allQuest[i].questState);
            // Listeners are cleared first so a reused row does not also fire for its previous
            // quest.
            item.Find("QuestState").GetComponent<Button>().onClick.RemoveAllListeners();
            item.Find("QuestState").GetComponent<Button>().onClick.AddListener(() =>
            {
                // booster is declared inside the loop, so each lambda captures its own quest
                // rather than the last one.
                DoQuest(booster);
            });
            item.Find("Reward/Count").GetComponent<Text>().text = allQuest[i].reward.count.ToString();
        }
        // Holds the number of rows in the pool, which can exceed allQuest.Count.
        questCount = QuestList.childCount;
    }
    void ChangeBtnState(Transform btn, int state)
    {
        // States outside these three cases leave the button as it was last drawn.
        switch (state)
        {
            case (int)QuestState.not_pass:
                btn.GetComponent<Button>().interactable = true;
                btn.GetComponent<Image>().sprite = BtnState_DoRequest;
                btn.GetChild(0).GetComponent<Text>().text = R.strings.booster_doRequest;
                btn.GetChild(0).GetComponent<Outline>().effectColor = redOutLine;
                break;
            case (int)QuestState.pass:
                btn.GetComponent<Button>().interactable = true;
                btn.GetComponent<Image>().sprite = BtnState_Wait;
                btn.GetChild(0).GetComponent<Text>().text = R.strings.booster_takeRewardNotice;
                btn.GetChild(0).GetComponent<Outline>().effectColor = greenOutLine;
                break;
            case (int)QuestState.reward:
                // Rewarded quests get a non-interactable button with an empty label.
                btn.GetComponent<Button>().interactable = false;
                btn.GetComponent<Image>().sprite = BtnState_TakeReward;
                btn.GetChild(0).GetComponent<Text>().text = "";
                btn.GetChild(0).GetComponent<Outline>().effectColor = greenOutLine;
                break;
        }
    }

    void DoQuest(DailyQuestClass quest)
    {
        dispatcher.Dispatch(ClickBtnEvent, quest);
    }
}
