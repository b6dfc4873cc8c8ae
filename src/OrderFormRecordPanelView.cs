/*
 * Lists claim records in reusable rows, showing a placeholder when there are none. ShowPanel hides
 * the list and requests records; InitPanel fills it when the reply arrives.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OrderFormRecordPanelView : TinyFarmInfoPanelBaseView
{
    public  const string ShowOrderFormPanel = "OrderFormRecordPanelView_ShowOrderFormPanel";
    public const string GetRecord = "OrderFormRecordPanelView_GetRecord";

    public Transform Content;
    public GameObject NoRecord;
    public GameObject RecordPrefab;
    
    /// <summary>
    /// Closing the record panel also clears the shared active-view slot and asks for the order
    /// panel to reopen, so the player returns to the orders.
    /// </summary>
    public override void HidePanel()
    {
        gameObject.SetActive(false);
        TinyFarmInfoPanelController.totalActiveView = null;
        dispatcher.Dispatch(ShowOrderFormPanel);
        dispatcher.Dispatch(AudioType.ButtonSound);
    }
    public void ShowPanel()
    {
        base.Show();
        Content.gameObject.SetActive(false);
        Content.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        dispatcher.Dispatch(GetRecord);
    }

    public void InitPanel(List<OrderReocrdCalss> recordList)
    {
        // An empty list shows the placeholder and returns with the list still hidden from
        // ShowPanel.
        if (recordList.Count == 0)
        {
            NoRecord.SetActive(true);
            return;
        }
       
        // Surplus rows from an earlier, longer list are shrunk to zero scale rather than
        // deactivated; rows in use get scale one again below.
        for (int i = 0; i < Content.childCount; i++)
        {
            Content.GetChild(i).localScale = Vector3.zero;
        }

        for (int i = 0; i < recordList.Count; i++)
        {
            if (i > Content.childCount - 1)
            {
                var newItem = GameObject.Instantiate(RecordPrefab);
                newItem.transform.SetParent(Content);
                newItem.gameObject.SetActive(true);
            }

            Content.GetChild(i).localScale = Vector3.one;
            Content.GetChild(i).gameObject.SetActive(true);
            // Each row needs a BG child holding Info, Time, Reward and Result texts.
            var child = Content.GetChild(i).Find("BG");
            child.Find("Info").GetComponent<Text>().text = recordList[i].name;
            child.Find("Time").GetComponent<Text>().text = recordList[i].time;
            child.Find("Reward").GetComponent<Text>().text = recordList[i].reward.ToString() + R.strings.common_yuan;
            child.Find("Result").GetComponent<Text>().text = recordList[i].state;
        }
        Content.gameObject.SetActive(true);
        NoRecord.SetActive(false);
    }
}
