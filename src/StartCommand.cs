/*
 * Starts the game from one command: it dispatches a setup event for each module in a fixed order,
 * starts SystemManager's onTick repeating, and then dispatches GameStarted. Most modules get a
 * Command setup event followed by a MessageHandler setup event. The SDK, timer, pre-login and
 * audio events stand alone, and the timer event is a TimeMeter constant rather than a
 * FarmEventType value.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class StartCommand : EventCommand
{
    [Inject]
    public SystemManager systemManager { get; set; }

    public override void Execute()
    {
        Debug.Log("[Start] StartCommand Execute start");

        dispatcher.Dispatch(FarmEventType.SdkCommandSetup);

        //加载计时器
        dispatcher.Dispatch(TimeMeter.TimeMeterSetup);

        // System setup comes before account, player and the feature modules. Changing this order
        // changes which setup events have already been sent when each module's handlers run.
        dispatcher.Dispatch(FarmEventType.SystemCommandSetup);
        dispatcher.Dispatch(FarmEventType.SystemMessageHandlerSetup);

        dispatcher.Dispatch(FarmEventType.PreLoginCommandSetup);
        dispatcher.Dispatch(FarmEventType.AccountCommandSetup);
        dispatcher.Dispatch(FarmEventType.AccountMessageHandlerSetup);

        dispatcher.Dispatch(FarmEventType.PlayerCommandSetup);
        dispatcher.Dispatch(FarmEventType.PlayerMessageHandlerSetup);

        dispatcher.Dispatch(FarmEventType.HallCommandSetup);
        dispatcher.Dispatch(FarmEventType.HallMessageHandlerSetup);

        dispatcher.Dispatch(FarmEventType.FarmlandCommandStuep);
        dispatcher.Dispatch(FarmEventType.FarmlandMessageHandlerSetup);

        dispatcher.Dispatch(FarmEventType.DailyQuestCommandStuep);
        dispatcher.Dispatch(FarmEventType.DailyQuestMessageHandlerSetup);

        dispatcher.Dispatch(FarmEventType.OrderFormCommandSetup);
        dispatcher.Dispatch(FarmEventType.OrderFormMessageHandlerSetup);

        dispatcher.Dispatch(FarmEventType.CalenderCommandSetup);
        dispatcher.Dispatch(FarmEventType.CalenderMessageHandlerSetup);

        dispatcher.Dispatch(FarmEventType.BoosterCommandSetup);
        dispatcher.Dispatch(FarmEventType.BoosterMessageHandlerSetup);

        dispatcher.Dispatch(FarmEventType.LotteryCommandSetup);
        dispatcher.Dispatch(FarmEventType.LotteryMessageHandlerSetup);

        dispatcher.Dispatch(FarmEventType.WareHouseCommandSetup);
        dispatcher.Dispatch(FarmEventType.WareHouseMessageHandlerSetup);

        dispatcher.Dispatch(FarmEventType.StealCommandSetup);
        dispatcher.Dispatch(FarmEventType.StealMessageHandlerSetup);

        dispatcher.Dispatch(FarmEventType.PetCommandSetup);
        dispatcher.Dispatch(FarmEventType.PetMessageHandlerSetup);

        dispatcher.Dispatch(FarmEventType.AudioCommandSteup);

        //加载系统心电图
        AsyncTaskUtils.StartRepeatingOneOne(systemManager.onTick);

        // GameStarted comes after every setup dispatch and after the tick starts, so its listeners
        // run only once all setup events have been sent.
        dispatcher.Dispatch(FarmEventType.GameStarted);

        Debug.Log("[Start] StartCommand Execute end");
    }
}
