/*
 * Turns farmland UI events from the context dispatcher into server requests through the injected
 * sender. Execute retains the command so it outlives its single run and its listeners stay
 * registered. Each handler unpacks the event payload and calls one sender method. Closing an
 * interstitial or native ad also requests a fresh plot list.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class FarmlandCommand : EventCommand
{
	[Inject]
	public FarmlandMessageSender messageSender { get; set; }

	override public void Execute()
	{
		Debug.Log("[Farmland] FarmlandCommand start.");

		Retain();

		// Harvest, unlock and govern expect the payload to be a boxed int plot definition id; any
		// other type throws InvalidCastException at the cast.
		dispatcher.AddListener (FarmEventType.FarmlandHarvestPlantRequest, FarmlandHarvestPlantRequest);
		dispatcher.AddListener (FarmEventType.FarmlandUnlockRequest, FarmlandUnlockPlantRequest);
		dispatcher.AddListener (FarmEventType.FarmlandGovernPlantRequest, FarmlandGovernPlantRequest);
		// Speed-up and plant expect an object[] of two boxed ints, plot id first and price type
		// second; for example {4, 1} sends plot 4 with price type 1.
		dispatcher.AddListener (FarmEventType.FarmlandSingelPlantGrowingSpeedUpRequest, FarmlandSingelPlantGrowingSpeedUpRequest);
		dispatcher.AddListener (FarmEventType.FarmlandPlantRequest, FarmlandPlantPlantRequest);
		dispatcher.AddListener (FarmEventType.FarmlandFreshListInfoRequest, FarmlandFreshListInfoRequest);
        
        dispatcher.AddListener(FarmEventType.AdsCommonEvent,CheckFullSceneAdPlay);
		Debug.Log("[Farmland] FarmlandCommand Initialized.");
	}
    //全屏广告关闭后刷新农场数据
    void CheckFullSceneAdPlay(IEvent data)
    {
        AdsEvent adsEvent = (AdsEvent)data.data;
        if (adsEvent.ActionType == AdsActionType.Closed)
        {
            // Other show types, and any action other than Closed, leave the plot list untouched.
            if (adsEvent.ShowType == AdsShowType.InterstitialAd || adsEvent.ShowType == AdsShowType.NativeAd)
            {
                FarmlandFreshListInfoRequest();
            }
        }
    }

	private void FarmlandHarvestPlantRequest (IEvent data)
	{
		int plant = (int)data.data;

		messageSender.SendHarvestPlantRequest (plant);
	}

	private void FarmlandUnlockPlantRequest(IEvent data)
	{
		int plant = (int)data.data;

		messageSender.SendUnlockPlantRequest (plant);
	}

	private void FarmlandGovernPlantRequest(IEvent data)
	{
		int plant = (int)data.data;

		messageSender.SendGovernPlantRequest (plant);
	}

	private void FarmlandSingelPlantGrowingSpeedUpRequest(IEvent data)
	{
		object[] info =  (object[])data.data;
		int plant = (int)info [0];
		int priceType = (int)info [1];

		messageSender.SendSinglePlantGrowingSpeedUpRequest (plant, priceType);
	}

	private void FarmlandPlantPlantRequest (IEvent data)
	{
		object[] info = (object[])data.data;
		int plant = (int)info [0];
		int priceType = (int)info [1];
		messageSender.SendPlantPlantRequest (plant, priceType);
	}

	private void FarmlandFreshListInfoRequest()
	{
		messageSender.FarmlandFreshListInfoRequest ();
	}
}
