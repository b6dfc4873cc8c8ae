/*
 * Retained command that subscribes to the add and remove second-callback events on the context
 * dispatcher, so those listeners stay alive after Execute returns.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class TimeMeterCommand : EventCommand
{
	[Inject]
	public TimeMeter timeMeter { get; set; }

	override public void Execute()
	{
		Debug.Log("[TimeMeter] FarmlandCommand start.");

		Retain();

		dispatcher.AddListener (TimeMeter.AddSecondFinishCallBack, AddSecondFinishCallBack);
		dispatcher.AddListener (TimeMeter.RemoveSecondFinishCallBack, RemoveSecondFinishCallBack);
		Debug.Log("[TimeMeter] FarmlandCommand Initialized.");
	}

	private void AddSecondFinishCallBack (IEvent data)
	{
	}

	private void RemoveSecondFinishCallBack (IEvent data)
	{
	}
}
