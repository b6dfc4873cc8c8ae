/*
 * Receives farmland server responses on the message dispatcher, casts each payload to its response
 * type and passes the plot data to FarmlandManager, which stores it and raises the update events.
 * Execute retains the command so the listeners outlive it. Single-plot responses go to
 * UpdateItemFromMessage. The list fetch and the global speed-up go to UpdateListFromMessage, so a
 * global speed-up also re-announces every plot and sends the loading-progress event.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class FarmlandMessageHandler : EventCommand
{
	[Inject]
	public IMessageDispatcher messageDispatcher { get; set; }

	[Inject(strange.extensions.context.api.ContextKeys.CONTEXT_DISPATCHER)]
	public IEventDispatcher contextDispathcer{ get; set; }

	[Inject]
	public FarmlandManager farmlandManager{ get; set; }

	override public void Execute()
	{
		Debug.Log("[farmLand] FarmlandMessageHandler start.");

		Retain();

		// Each listener casts response.data to one fixed Sc type; a payload of another type throws
		// InvalidCastException.
		messageDispatcher.AddListener (FarmMessageType.farmland_getFarmlandList, farmland_getFarmlandList);
		messageDispatcher.AddListener (FarmMessageType.farmland_plant, farmland_plant);
		messageDispatcher.AddListener (FarmMessageType.farmland_unlock, farmland_unlock);
		messageDispatcher.AddListener (FarmMessageType.farmland_speedUp, farmland_speedUp);
		messageDispatcher.AddListener (FarmMessageType.farmland_harvest, farmland_harvest);
		messageDispatcher.AddListener (FarmMessageType.farmland_govern, farmland_govern);
		messageDispatcher.AddListener (FarmMessageType.hall_globalSpeedUp , hall_globalSpeedUp);

		Debug.Log("[farmLand] FarmlandMessageHandler Initialized.");
	}

	private void farmland_getFarmlandList(IEvent response)
	{
		ScFarmlandGetList data = (ScFarmlandGetList)response.data;
		farmlandManager.UpdateListFromMessage (data.farmlandList);
	}

	private void farmland_plant(IEvent response)
	{
		//每日任务：种植农田
		contextDispathcer.Dispatch (FarmEventType.DailyQuestGetProgressRequest);

		ScFarmlandPlant data = (ScFarmlandPlant)response.data;
		farmlandManager.UpdateItemFromMessage (data.farmland);
	}

	//农场解锁消息
	private void farmland_unlock (IEvent response)
	{
		ScFarmlandUnlock data = (ScFarmlandUnlock)response.data;
		farmlandManager.UpdateItemFromMessage (data.farmland);
	}

	//推送消息：加速某个农田
	private void farmland_speedUp (IEvent response)
	{
		ScFarmlandSpeedUp data = (ScFarmlandSpeedUp)response.data;
		farmlandManager.UpdateItemFromMessage (data.farmland);
	}

	//收获农田
	private void farmland_harvest (IEvent response)
	{
		//每日任务：收获农田
		contextDispathcer.Dispatch (FarmEventType.DailyQuestGetProgressRequest);

		ScFarmlandHarvest data = (ScFarmlandHarvest)response.data;
		farmlandManager.UpdateItemFromMessage (data.farmland);
	}

	private void farmland_govern (IEvent response)
	{
		// The govern response type is ScFarmlandRepair, matching the CsFarmlandRepair request the
		// sender builds for govern.
		ScFarmlandRepair data = (ScFarmlandRepair)response.data;
		farmlandManager.UpdateItemFromMessage (data.farmland);
	}

	private void hall_globalSpeedUp (IEvent response)
	{
		ScFarmlandSpeedUpAll data = (ScFarmlandSpeedUpAll)response.data;
		// The response carries the full plot list, so every listed plot's entry is replaced and
		// all stored plots are announced again.
		farmlandManager.UpdateListFromMessage (data.farmlandList);
	}
}
