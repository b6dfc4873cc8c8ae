/*
 * Connects the steal panel view to the steal events. View button events become dispatcher
 * requests, and success events from StealMessageHandler redraw the panel through InitStealPanel.
 * Adding tickets and refreshing targets first play a rewarded ad and send the request only from
 * its completion callback. Registration also starts the repeating check that feeds the ticket
 * countdown text.
 */
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine.Events;
using UnityEngine;
public class StealPanelMediator : EventMediator
{
	[Inject]
	public StealPanelView view { get; set; }
	[Inject]
	public FarmlandManager farmlandManager { get; set; }
    [Inject]
    public StealingManager stealingManager { get; set; }
    [Inject]
    public AdsServiceLike serviceLike { get; set; }
	//偷菜结果信息
	private StealInfoClass stealResult;

	public override void OnRegister()
	{
		view.Init();
		view.eventDispatcher.AddListener(Panel.ViewShow, GetStealList);
        view.eventDispatcher.AddListener(StealPanelView.ShowNativeAD, ShowNativeAD);
        view.eventDispatcher.AddListener(StealPanelView.HideNativeAD, HideNativeAD);
        view.eventDispatcher.AddListener(StealPanelView.GetRecordRequest, GetRecordRequest);
		view.eventDispatcher.AddListener(StealPanelView.GetNewStealList, GetStealList);
		view.eventDispatcher.AddListener(StealPanelView.AddStealCount, AddStealCount);
		view.eventDispatcher.AddListener(StealPanelView.StealRequest, StealRequest);
		view.eventDispatcher.AddListener(StealPanelView.FreshStealListEvent, FreshStealList);
		view.eventDispatcher.AddListener(AudioType.ButtonSound, PlayBtnSound);
		dispatcher.AddListener(FarmEventType.StealGetStealListSuccess, FreshStealInfoList);
		dispatcher.AddListener(FarmEventType.StealGetStealResultSuccess, ShowStealResult);
		dispatcher.AddListener(FarmEventType.StealAddCountSuccess, StealAddCountSuccess);
		dispatcher.AddListener(FarmEventType.StealFreshNewListSuccess, StealFreshNewListSuccess);
		dispatcher.AddListener(FarmEventType.StealGetNewRecord, StealGetNewRecord);
		dispatcher.AddListener(FarmEventType.StealAddTicketTimeFreshComplete, StealAddTicketTimeFreshComplete);
		dispatcher.AddListener(FarmEventType.StealAddTicketTimeUpdate, StealAddTicketTimeUpdate);
        AsyncTaskUtils.StartRepeatingOneOne(stealingManager.CheckAddTicketTime);
    }    
	private void PlayBtnSound()
	{
		dispatcher.Dispatch(FarmEventType.AudioPlayBtnSound);
	} 
	private void ShowNativeAD(IEvent data)
	{
		// Passes the first child of the view's ad rectangle as the placement for the native ad.
		dispatcher.Dispatch(FarmEventType.HallShowNativeAD, view.ADRect.GetChild(0));
	}
	private void HideNativeAD()
	{
		dispatcher.Dispatch(FarmEventType.HallHideNativeAD);
	}

	/// <summary>
	/// Uses the record list cached in the view from the last panel refresh; no request is sent.
	/// </summary>
	private void GetRecordRequest()
	{
		//记录列表刷新
		view.FreshRecord(view.StealInfo.recordList);
	}

    private void StealAddTicketTimeFreshComplete()
    {
        // Reopens the add-ticket action that AddStealCount checks.
        view.AllowAddNewStealTicket = true;
        view.RemianAddTicketTime.text = R.strings.steal_addCount;
    }

    private void StealAddTicketTimeUpdate(IEvent data)
    {
        // The payload is a boxed float, so it has to be unboxed as float before truncating to int;
        // a direct int cast would throw.
        int limitRemainSecond = (int)(float)data.data;
        //计算时分秒
        int minute = limitRemainSecond / 60;
        int second = limitRemainSecond % 60;
        // Both parts are zero-padded to two digits: 125.7 seconds truncates to 125, giving minute
        // 2, second 5 and the text 02:05.
        string m = minute < 10 ? "0" + minute.ToString() : minute.ToString(); ;
        string s = second < 10 ? "0" + second.ToString() : second.ToString();
        view.RemianAddTicketTime.text = string.Format("{0}:{1}", m, s);
    }

	private void AddStealCount()
	{
		// Does nothing until the countdown completes, and the request goes out only after the
		// rewarded ad's callback runs.
		if (view.AllowAddNewStealTicket)
		{
            serviceLike.ShowRewarded(EventSource.StealingAddTickets, () =>
            {
                dispatcher.Dispatch(FarmEventType.StealAddCountRequest);
            });
		}
	}

	private void FreshStealList()
	{
        serviceLike.ShowRewarded(EventSource.StealingRefreshTargets, () =>
        {
            dispatcher.Dispatch(FarmEventType.StealFreshNewListRequest);
        });
    }


	private void StealRequest(IEvent data)
	{
		var id = (int)data.data;
		// A steal is blocked locally when the cached ticket count is zero or below, so no request
		// is dispatched.
		if (view.StealInfo.tickets <= 0)
		{
			FarmLandNotice.ShowNotice(R.strings.steal_noTicket);
			return;
		}
        dispatcher.Dispatch(FarmEventType.StealGetStealResultRequest, id);
    }

	/// <summary>
	/// 请求偷菜列表
	/// </summary>
	private void GetStealList()
	{
		dispatcher.Dispatch(FarmEventType.StealGetStealListRequest);
	}
	private void StealAddCountSuccess(IEvent data)
	{
		StealVegeInfo StealInfo = (StealVegeInfo)data.data;
		//重新进行赋值
		view.InitStealPanel(StealInfo);
	}

	private void StealFreshNewListSuccess(IEvent data)
	{
		StealVegeInfo StealInfo = (StealVegeInfo)data.data;
		//重新进行赋值
		view.InitStealPanel(StealInfo);
	}

	private void FreshStealInfoList(IEvent data)
	{
		StealVegeInfo StealInfo= (StealVegeInfo)data.data;
		//初始化界面
		view.InitStealPanel(StealInfo);
	}

	private  void StealGetNewRecord(IEvent data)
	{
		  // Index 1 of the payload is the refreshed state; index 0, the enemy record, is not used
		  // here.
		  StealVegeInfo StealInfo = (StealVegeInfo)((object[])data.data)[1];
		//刷新偷菜列表信息
		view.InitStealPanel(StealInfo);
		//提示有新的记录信息
		view.NewRecordNotice.gameObject.SetActive(true);
	}

	//显示偷菜结果
	void ShowStealResult(IEvent data)
	{
		StealVegeInfo StealInfo = (StealVegeInfo)((object[])data.data)[1];
		StealInfoClass stealResult = (StealInfoClass)((object[])data.data)[0];
		this.stealResult = stealResult;
		view.temp_StealInfo = StealInfo;
		view.SearchingPanel.gameObject.SetActive(true);
		// Invoke looks the method up by name, so ShowResult must keep that name. The random 1 to 3
		// second delay keeps the searching panel on screen first.
		Invoke("ShowResult", Random.Range(1f, 3f));
	}

	void ShowResult()
	{
		view.SearchingPanel.gameObject.SetActive(false);
		view.ShowStealResult(stealResult);
	}
}
