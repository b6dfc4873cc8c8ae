/*
 * Keeps a command alive that turns lottery request events from the shared dispatcher into server
 * requests, each routed to the matching LotteryMessageSender method, with the play and exchange
 * events unpacking their payload first.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class LotteryCommand : EventCommand
{
    [Inject]
    public LotteryMessageSender messageSender { get; set; }

	public override void Execute ()
	{
		// Retain keeps the command from being released when Execute returns, so the listeners
		// added below stay registered.
		Retain ();
		Debug.Log ("[Lottery] LotteryCommand start.");
		dispatcher.AddListener(FarmEventType.LotteryGetRewardListRequest, LotteryGetRewardListRequest);
		dispatcher.AddListener(FarmEventType.LotteryGetBagInfoRequest, LotteryGetBagInfoRequest);
		dispatcher.AddListener(FarmEventType.LotteryPlayRequest, LotteryPlayRequest);
        dispatcher.AddListener(FarmEventType.LotteryExchangeItemRequest, LotteryExchangeItemRequest);
        Debug.Log ("[Lottery] LotteryCommand Initialized.");
	}

	private void LotteryGetRewardListRequest(IEvent data)
	{
		messageSender.LotteryGetRewardListRequest (data);
	}

	private void LotteryGetBagInfoRequest(IEvent data)
	{
		messageSender.LotteryGetBagInfoRequest (data);
	}

	private void LotteryPlayRequest(IEvent data)
	{
        // The payload must be a boxed int price type, or this cast throws.
        var type = (int)data.data;
        messageSender.LotteryPlayRequest(type);
	}

    private void LotteryExchangeItemRequest(IEvent data)
    {
        var item = (LotteryItem)data.data;
        messageSender.LotteryExchangeItemRequest(item.id);
    }
}
