using System.Collections.Generic;
using Commons;
using Farm;
using Farm.Ads;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The IoC core (issue 3) and the settings and game data (issue 4), in the running game's context.
public class CoreTests
{
    static T Get<T>(object name = null)
    {
        var binder = ((MVCSContext)Context.firstContext).injectionBinder;
        return name == null ? binder.GetInstance<T>() : binder.GetInstance<T>(name);
    }

    [Fact]
    public void APanelOpensFromItsPrefabWithItsMediatorAndTheNextOnePausesIt()
    {
        using (var game = new Game())
        {
            var login = game.Panel<LoginView>();
            Assert.Same(Get<PopupMediator>().GetPanel(PanelKeys.LoginPanel), login);
            Assert.Same(game.Root.transform.Find("Canvas/UIRoot"), login.transform.parent);
            var mediator = login.GetComponent<LoginMediator>();
            Assert.Same(login, mediator.view);
            Assert.Same(Get<TFGameOption>(), mediator.gameOption);
            Assert.Same(Get<IEventDispatcher>(ContextKeys.CONTEXT_DISPATCHER), mediator.contextDispatcher);

            game.EnterHall();
            Assert.Null(game.Panel<LoginView>());
            Assert.False(login.GetComponent<CanvasGroup>().blocksRaycasts);
        }
    }

    [Fact]
    public void AServerMessageReachesItsHandlerWithItsData()
    {
        using (var game = new Game())
        {
            game.EnterHall();
            var item = new PsUserNotifyPropertyItem { propDefId = 2001, value = 1234 };
            Get<IMessageDispatcher>().Dispatch(FarmMessageType.user_notifyPropertyUpdated,
                new ScUserNotifyPropertyUpdated { properties = new List<PsUserNotifyPropertyItem> { item } });
            Assert.Equal("1234", game.Find(game.Panel<TinyFarmBtnView>(), "CoinCount").GetComponent<Text>().text);
        }
    }

    [Fact]
    public void SettingsReachAppPropertiesProfileFirst()
    {
        using (var game = new Game())
        {
            var properties = Get<AppProperties>();
            // app-provider-type: TopOn in the common file, Demo in the debug profile (the tests' own copy).
            Assert.Equal(AdsProvider.Demo, properties.adsProvider);
            // Keys the profile lacks come from the common file; a channel given by number.
            Assert.Equal("http://127.0.0.1:18080/", properties.gameServiceUrl);
            Assert.Equal(AppChannelType.demo, properties.channelType);
            Assert.Equal("tinyfarm-cn", properties.gpvOptionGameId);
        }
    }

    [Fact]
    public void TheMetadataAndTheServersOptionsMakeTheGameOptions()
    {
        using (var game = new Game())
        {
            game.Until(() => game.Logged("[PreLogin] GoToState: RemoteGameOptionsResponse"));
            var defs = Get<GameDefManager>();
            Assert.Equal("金币", defs.GetPropDefById(2001).name);
            Assert.Equal(4, defs.GetPropDefById(4001).type);
            Assert.Equal("李大牛", defs.GetNpcDefById(2).nickname);
            var options = Get<TFGameOption>();
            Assert.Equal(15, options.chestStayTime);
            Assert.Equal(LoginMode.WECHAT, options.loginMode);

            int updates = 0;
            Get<IEventDispatcher>(ContextKeys.CONTEXT_DISPATCHER).AddListener(FarmEventType.SystemRemoteGameOptionsUpdated, () => updates++);
            defs.UpdateRemoteProperties(new Dictionary<string, string> { ["4001"] = "0", ["5003"] = "20" });
            Assert.Equal(1, updates);
            Assert.Equal(20, options.chestStayTime);
            Assert.Equal(0, options.redGiftState);
            Assert.Equal(LoginMode.GUESS, options.loginMode);
        }
    }
}
