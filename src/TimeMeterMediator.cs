/*
 * Bridges the view's one-second tick to the shared TimeMeter. On registration it listens to the
 * view, and each tick dispatches OnOneSecondRunComplete, which first applies any queued listener
 * changes.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class TimeMeterMediator : EventMediator
{
	[Inject]
	public TimeMeterView view { get; set; }

	[Inject]
	public TimeMeter timeMeter { get; set; }

	public override void 
	OnRegister ()
	{
		view.eventDispatcher.AddListener (TimeMeterView.OnOneSecondRunFinishEvent, OneSecondRunFinishRequest);
	}

	void OneSecondRunFinishRequest ()
	{
		timeMeter.Dispatch (TimeMeter.OnOneSecondRunComplete);
	}

	void AddSecondFinishCallBack (IEvent data)
	{
		timeMeter.AddListener (TimeMeter.OnOneSecondRunComplete,(EmptyCallback)data.data);
	}

	void RemoveSecondFinishCallBack (IEvent data)
	{
		timeMeter.RemoveListener (TimeMeter.OnOneSecondRunComplete, (EmptyCallback)data.data);
	}
}
