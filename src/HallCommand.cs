/*
 * Retained command that wires hall events from the context dispatcher. Entering the hall opens the
 * hall panel and its button panel, and global speed-up goes through the farmland sender. The car
 * box, chest reward and guide step events go through the hall sender.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class HallCommand : EventCommand
{
	[Inject]
	public PopupMediator popupMediator { get; set; }

	[Inject]
	public HallMessageSender messageSender { get; set; }

	[Inject]
	public FarmlandMessageSender farmSender { get; set; }

	override public void Execute()
	{
		Debug.Log ("[Hall] Command start.");

		Retain ();

		// Handlers without an IEvent parameter ignore the payload of their event.
		dispatcher.AddListener (FarmEventType.HallEnterReq, OnHallEnterReq);
		dispatcher.AddListener (FarmEventType.FarmlandGlobalPlantGrowingSpeedUpRequest, FarmlandGlobalPlantGrowingSpeedUpRequest);
		dispatcher.AddListener (FarmEventType.CarBoxRecieveChestRewardRequest, FarmlandGetChestRewardRequest);
		dispatcher.AddListener (FarmEventType.CarBoxRecieveCarRewardRequest, FarmlandGetTransportCarRewardRequest);
		dispatcher.AddListener (FarmEventType.CarBoxGetInfoRequest, CarBoxGetInfoRequest);
        dispatcher.AddListener(FarmEventType.GuideSetGuideStep, GuideSetGuideStep);

		Debug.Log ("[Hall] Command Initialized.");
	}

	void OnHallEnterReq ()
	{
		Debug.Log ("[Hall] OnHallEnterReq.");
		popupMediator.OpenPanel (PanelKeys.Hall);
		popupMediator.OpenPanel (PanelKeys.HallBtnPanel);
	}
	void FarmlandGetTransportCarRewardRequest ()
	{
		messageSender.FarmlandGetTransportCarRewardRequest ();
	}

	void FarmlandGetChestRewardRequest ()
	{
		messageSender.FarmlandGetChestRewardRequest ();
	}

	void FarmlandGlobalPlantGrowingSpeedUpRequest ()
	{
		farmSender.GlobalSpeedUPRequset ();
	}

	void CarBoxGetInfoRequest ()
	{
		messageSender.CarBoxGetInfoRequest ();
	}

    void GuideSetGuideStep(IEvent data)
    {
        // The guide step payload must be a boxed int, such as a HallConst.GuideStep value cast to
        // int; otherwise the cast throws.
        messageSender.SetGuideStep((int)data.data);
    }
}
