/*
 * Builds the application's StrangeIoC context: mapBindings registers the shared services, the
 * command bound to each feature's setup event and the mediator for each view type, and
 * postBindings then runs the base behaviour. Later steps read earlier bindings back through
 * injectionBinder, so order inside mapBindings matters: the profile setup runs before
 * Env.sharedInstance is read, ViewFactory is bound before ViewCfg configures it, and
 * GameDefManager is bound before I18nCfg asks for it. Most features follow one pattern: a message
 * sender singleton, a command for its setup event and a handler command for its server messages.
 */
using System;
using Zalrevik;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using TinyFarm.System;
using UnityEngine;
using System.IO;
using TinyFarm.Account;
using TinyFarm.Booster;
using TinyFarm.WareHouse;
using TinyFarm.Audio;

/// <summary>
/// very strange IoC
/// </summary>
public class AppContext : MVCSContext
{
    /// <summary>
    /// Passes the root view to the base context and keeps its default startup flags.
    /// </summary>
    public AppContext(MonoBehaviour view) : base(view)
    {
    }

    /// <summary>
    /// Lets the caller choose startup flags; AppContextView passes MANUAL_LAUNCH and then calls
    /// Launch itself.
    /// </summary>
    public AppContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
    {
    }

    // bind before view config
    private void BeforeMapBindings()
    {
        // With customProfile false, the channel and build type given here are ignored: GetProfiles
        // reads them from the native build.
        Env.activeProfiles = EnvCfg.GetProfiles(false, AppChannelType.demo, AppBuildType.debug);
        LitJsonUtils.RegisterCustomImporter();
    }


    /// <summary>
    /// Everything here is registration, so no command or mediator runs until its event is
    /// dispatched or its view registers.
    /// </summary>
    protected override void mapBindings()
    {
        Application.targetFrameRate = 60;
        // Runs before Env.sharedInstance is read below, so activeProfiles and the JSON importers
        // are set up first.
        BeforeMapBindings();
        // With multi-touch off, Unity reports one touch at a time, so input code only ever sees a
        // single finger.
        Input.multiTouchEnabled = false;
        AsyncTaskUtils.Invoke(() => { }, 0);

        var env = Env.sharedInstance;
        // This one Env instance is bound as IEnvironment and also handed to AppPropertiesCfg and
        // AdsCfg, so all three work from the same environment.
        injectionBinder.Bind<IEnvironment>().ToValue(env);
        // 初始化AppProperties
        injectionBinder.Bind<AppProperties>().ToValue(new AppPropertiesCfg().CreateAppProperties(env));
        injectionBinder.Bind<SdkManager>().ToSingleton();

        var adsCfg = new AdsCfg {env = env};
        adsCfg.Initialize();
        // AdsCfg is built and initialised here rather than injected, and only its adsService is
        // bound, under AdsServiceLike.
        injectionBinder.Bind<AdsServiceLike>().ToValue(adsCfg.adsService);

        injectionBinder.Bind<ViewFactory>().ToSingleton();
        // Resolving the singleton here creates the one ViewFactory, which the next line binds
        // again as ViewRegistry so both types resolve to the same object.
        ViewFactory viewFactory = injectionBinder.GetInstance<ViewFactory>();

        injectionBinder.Bind<ViewRegistry>().ToValue(viewFactory);
        // ViewCfg receives that shared factory through its ViewRegistry binding, so what it
        // configures is visible to anything that injects ViewFactory.
        ViewCfg.DoConfig(injectionBinder.GetInstance<ViewRegistry>());

        // FarmEventCommandRouter
        commandBinder.Bind(FarmEventType.SdkCommandSetup).To<SdkCommand>();

        // Screen Manager
        ScreenManager.Instance.Initialize();
        Debug.LogFormat("[AppContext] Bind StartCommand");
        // Once() drops the binding after StartCommand has run, so a repeated START does not run it
        // again; START follows the Launch call in AppContextView.
        commandBinder.Bind(ContextEvent.START).To<StartCommand>().Once();
        Debug.LogFormat("[AppContext] Bind StartCommand ...");
        injectionBinder.Bind<PopupMediator>().ToSingleton();
        // GameDef
        GameDefManager gameDefManager = new GameDefManager();
        gameDefManager.Initialize();
        injectionBinder.Bind<GameDefManager>().ToValue(gameDefManager);
        // GameDefManager is initialised before it is bound, and its gameOptions are bound on their
        // own so classes can inject TFGameOption without the manager.
        injectionBinder.Bind<TFGameOption>().ToValue(gameDefManager.gameOptions);

        // I18N
        I18nCfg i18nCfg = I18nCfg.Create(Locale.SIMPLIFIED_CHINESE, injectionBinder.GetInstance<GameDefManager>());
        // The accessor comes from I18nCfg built with a fixed simplified Chinese locale and the
        // GameDefManager read back from the binder, which is why that binding comes first.
        injectionBinder.Bind<MessageSourceAccessor>().ToValue(i18nCfg.MessageSourceAccessor).ToSingleton();

        // Network
        Debug.LogFormat("[AppContext] NetworkCfg start");
        // NetworkCfg adds its bindings by receiving this context, not by returning values for this
        // method to bind.
        new NetworkCfg().DoContextConfig(this);

        // I18N
        new MessageCfg().DoContextConfig(this);

        // PreLoginManager
        injectionBinder.Bind<PreLoginManager>().ToSingleton();
        // FarmEventCommandRouter
        commandBinder.Bind(FarmEventType.PreLoginCommandSetup).To<PreLoginCommand>();

        // 系统
        injectionBinder.Bind<SystemManager>().ToSingleton();
        injectionBinder.Bind<SystemMessageSender>().ToSingleton();
        // A setup command such as BoosterCommand or WareHouseCommand runs when its setup event is
        // dispatched, retains itself and then listens for that feature's request events.
        commandBinder.Bind(FarmEventType.SystemCommandSetup).To<SystemCommand>();
        // Handler commands such as BoosterMessageHandler and WareHouseMessageHandler listen on
        // IMessageDispatcher for server messages and re-dispatch results on the context
        // dispatcher.
        commandBinder.Bind(FarmEventType.SystemMessageHandlerSetup).To<SystemMessageHandler>();

        // 授权
        injectionBinder.Bind<AccountManager>().ToSingleton();
        injectionBinder.Bind<AccountMessageSender>().ToSingleton();
        injectionBinder.Bind<FarmWechatManager>().ToSingleton();
        commandBinder.Bind(FarmEventType.AccountCommandSetup).To<AccountCommand>();
        commandBinder.Bind(FarmEventType.AccountMessageHandlerSetup).To<AccountMessageHandler>();
        // mediationBinder pairs a view type with a mediator: when a LoginView registers, a
        // LoginMediator is created and given that view.
        mediationBinder.Bind<LoginView>().To<LoginMediator>();
        Debug.LogFormat("[AppContext] Account Initialized");

        // 玩家
        injectionBinder.Bind<PlayerManager>().ToSingleton();
        injectionBinder.Bind<PlayerMessageSender>().ToSingleton();
        commandBinder.Bind(FarmEventType.PlayerCommandSetup).To<PlayerCommand>();
        commandBinder.Bind(FarmEventType.PlayerMessageHandlerSetup).To<PlayerMessageHandler>();
        Debug.LogFormat("[AppContext] Player Initialized");

        // 大厅
        injectionBinder.Bind<HallMessageSender>().ToSingleton();
        commandBinder.Bind(FarmEventType.HallCommandSetup).To<HallCommand>();
        commandBinder.Bind(FarmEventType.HallMessageHandlerSetup).To<HallMessageHandler>();

        // daily任务
        injectionBinder.Bind<DailyQuestMessageSender>().ToSingleton();
        commandBinder.Bind(FarmEventType.DailyQuestCommandStuep).To<DailyQuestCommand>();
        commandBinder.Bind(FarmEventType.DailyQuestMessageHandlerSetup).To<DailyQuestMessageHandler>();

        // 订单
        injectionBinder.Bind<OrderFormMessageSender>().ToSingleton();
        commandBinder.Bind(FarmEventType.OrderFormCommandSetup).To<OrderFormCommand>();
        commandBinder.Bind(FarmEventType.OrderFormMessageHandlerSetup).To<OrderFormMessageHandler>();

        // 农田
        injectionBinder.Bind<FarmlandManager>().ToSingleton();
        injectionBinder.Bind<FarmlandMessageSender>().ToSingleton();
        commandBinder.Bind(FarmEventType.FarmlandCommandStuep).To<FarmlandCommand>();
        commandBinder.Bind(FarmEventType.FarmlandMessageHandlerSetup).To<FarmlandMessageHandler>();

        // 日历
        injectionBinder.Bind<CalenderMessageSender>().ToSingleton();
        commandBinder.Bind(FarmEventType.CalenderCommandSetup).To<CalenderCommand>();
        commandBinder.Bind(FarmEventType.CalenderMessageHandlerSetup).To<CalenderMessageHandler>();

        // 加速
        injectionBinder.Bind<BoosterMessageSender>().ToSingleton();
        commandBinder.Bind(FarmEventType.BoosterCommandSetup).To<BoosterCommand>();
        commandBinder.Bind(FarmEventType.BoosterMessageHandlerSetup).To<BoosterMessageHandler>();

        // 抽奖
        injectionBinder.Bind<LotteryMessageSender>().ToSingleton();
        commandBinder.Bind(FarmEventType.LotteryCommandSetup).To<LotteryCommand>();
        commandBinder.Bind(FarmEventType.LotteryMessageHandlerSetup).To<LotteryMessageHandler>();

        // 仓库
        injectionBinder.Bind<WareHouseMessageSender>().ToSingleton();
        commandBinder.Bind(FarmEventType.WareHouseCommandSetup).To<WareHouseCommand>();
        commandBinder.Bind(FarmEventType.WareHouseMessageHandlerSetup).To<WareHouseMessageHandler>();

        // 偷他人
        injectionBinder.Bind<StealMessageSender>().ToSingleton();
        injectionBinder.Bind<StealingManager>().ToSingleton();
        commandBinder.Bind(FarmEventType.StealCommandSetup).To<StealCommand>();
        commandBinder.Bind(FarmEventType.StealMessageHandlerSetup).To<StealMessageHandler>();

        // 宠物
        injectionBinder.Bind<PetMessageSender>().ToSingleton();
        commandBinder.Bind(FarmEventType.PetCommandSetup).To<PetCommand>();
        commandBinder.Bind(FarmEventType.PetMessageHandlerSetup).To<PetMessageHandler>();

        // 音乐
        injectionBinder.Bind<Task.TaskModel>().ToSingleton();
        // AudioPlayer is a view, so an AudioMediator is attached when it registers, and that
        // mediator calls its Init.
        mediationBinder.Bind<AudioPlayer>().To<AudioMediator>();
        // Once its setup event runs, AudioCommand turns ad shown and closed events into the BGM
        // stop and play events AudioMediator listens for.
        commandBinder.Bind(FarmEventType.AudioCommandSteup).To<AudioCommand>();

        //偷取
        injectionBinder.Bind<TimeMeter>().ToSingleton();
        // Bound to TimeMeter's string key, not a FarmEventType value, so the dispatch must use the
        // same key.
        commandBinder.Bind(TimeMeter.TimeMeterSetup).To<TimeMeterCommand>();

        // view mediators
        mediationBinder.Bind<TimeMeterView>().To<TimeMeterMediator>();
        mediationBinder.Bind<FarmlandPlantView>().To<FarmlandPlantMediator>();
        mediationBinder.Bind<TinyFarmBtnView>().To<TinyFarmBtnMediator>();
        //新手引导
        mediationBinder.Bind<GuidePanelView>().To<GuidePanelMediator>();
        mediationBinder.Bind<TinyFarmInfoPanelController>().To<TinyFarmInfoPanelControllerMediator>();

        // 功能追加
        // 加速面板
        mediationBinder.Bind<GovernInfoPanelView>().To<GovernInfoPanelMediator>();
        mediationBinder.Bind<GrowingSpeedUPInfoPanelView>().To<GrowingSpeedUPInfoPanelMediator>();
        mediationBinder.Bind<PlantPlantInfoPanelView>().To<PlantPlantInfoPanelMediator>();
        // WarehouseInfoPanelMediator turns the panel's GetBagEvent into WareHouseGetBagRequest,
        // which WareHouseCommand handles.
        mediationBinder.Bind<WarehouseInfoPanelView>().To<WarehouseInfoPanelMediator>();
        mediationBinder.Bind<OrderFormInfoPanelView>().To<OrderFormInfoPanelMediator>();
        mediationBinder.Bind<ChestInfoPanelView>().To<ChestInfoPanelMediator>();
        mediationBinder.Bind<TransportCarInfoPanelView>().To<TransportCarInfoPanelMediator>();
        mediationBinder.Bind<GlobalSpeedUPInfoPanelView>().To<GlobalSpeedUPInfoPanelMediator>();
        //Hall大厅
        mediationBinder.Bind<TinyFarmHallView>().To<TinyFarmHallMediator>();

        mediationBinder.Bind<CashOutUIMainView>().To<TinyFarmCashOut.CashOutUIMainMediator>();

        // daily任务
        mediationBinder.Bind<DailyQuestInfoPanelView>().To<DailyQuestInfoPanelMediator>();

        mediationBinder.Bind<OrderFormRecordPanelView>().To<OrderFormRecordPanelMediator>();

        mediationBinder.Bind<CalenderInfoPanelView>().To<CalenderInfoPanelMediator>();

        mediationBinder.Bind<FertilizerInfoPanelView>().To<FertilizerInfoPanelMediator>();

        mediationBinder.Bind<LotteryPanelView>().To<LotteryPanelMediator>();

        mediationBinder.Bind<StealPanelView>().To<StealPanelMediator>();

        mediationBinder.Bind<PetPanelView>().To<PetPanelMediator>();

        mediationBinder.Bind<UserInfoPanelView>().To<UserInfoPanelMediator>();

        mediationBinder.Bind<LoadingPanelView>().To<LoadingPanelMediator>();
    }

    /// <summary>
    /// Keeps the base MVCSContext post-binding work; the two logs only mark where it starts and
    /// ends.
    /// </summary>
    protected override void postBindings()
    {
        Debug.LogFormat("[AppContext] postBindings start ...");
        base.postBindings();
        Debug.LogFormat("[AppContext] postBindings finish ...");
    }
}
