/*
 * Builds one client request object per farmland action and hands it to SendMessage from the base
 * sender. Each request carries the plot definition id and, for planting and speed-up, the price
 * type.
 */
using UnityEngine;

public class FarmlandMessageSender : BasedMessageSender
{
	[Inject]
	public IMessageDispatcher messageDispatcher { get; set; }


	/// <summary>
	/// FarmlandCommand calls this for planting, with the plot id and price type taken from the
	/// event's object[] payload.
	/// </summary>
	public void SendPlantPlantRequest (int plant,int priceType)
	{
		CsFarmlandPlant msgData = new CsFarmlandPlant
		{
			farmlandDefId = plant,
			priceType = priceType,
		};

		SendMessage (msgData);
	}

	public void SendUnlockPlantRequest (int plant)
	{
		CsFarmlandUnlock msgData = new CsFarmlandUnlock
		{
			farmlandDefId = plant,
		};
		SendMessage (msgData);
	}

	/// <summary>
	/// The price type is the prop paid with: energy, or a rewarded video.
	/// </summary>
	public void SendSinglePlantGrowingSpeedUpRequest (int plant,int priceType)
	{
		CsFarmlandSpeedUp msgData = new CsFarmlandSpeedUp
		{
			farmlandDefId = plant,
			priceType = priceType,
		};
		SendMessage (msgData);
	}

	public void SendHarvestPlantRequest (int plant)
	{
		CsFarmlandHarvest msgData = new CsFarmlandHarvest
		{
			farmlandDefId = plant,
		};
		SendMessage (msgData);
	}

	public void SendGovernPlantRequest (int plant)
	{
		CsFarmlandRepair msgData = new CsFarmlandRepair
		{
			farmlandDefId = plant,
		};
		SendMessage (msgData);
	}

	/// <summary>
	/// Global speed-up and list refresh carry no fields; only the request type differs.
	/// </summary>
	public void GlobalSpeedUPRequset ()
	{
		CsFarmlandSpeedUpAll msgData = new CsFarmlandSpeedUpAll
		{
		};
		SendMessage (msgData);
	}

	public void FarmlandFreshListInfoRequest ()
	{
		CsFarmlandGetList msgData = new CsFarmlandGetList {
		};
		SendMessage (msgData);
	}
}
