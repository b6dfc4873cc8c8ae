/*
 * Checks, inside a launched Game, that settings and game definitions reach the objects the
 * injection binder hands out. Get reaches the binder through Context.firstContext, so it is only
 * used inside a using Game block. One test reads AppProperties right after launch. The other waits
 * for the remote options reply in the log, then feeds its own remote properties to GameDefManager
 * and watches the update event and the option values change.
 */
using System.Collections.Generic;
using Commons;
using Farm;
using Farm.Ads;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using Xunit;

// The settings and game data (issue 4), read from the running game's context.
public class CoreTests
{
    /// <summary>
    /// Resolves T from the first context's injection binder, by name when one is given and by type
    /// alone otherwise.
    /// </summary>
    static T Get<T>(object name = null)
    {
        var binder = ((MVCSContext)Context.firstContext).injectionBinder;
        return name == null ? binder.GetInstance<T>() : binder.GetInstance<T>(name);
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
            // The definitions and options are read only after this log line appears, so every
            // value asserted below comes after the options reply.
            game.Until(() => game.Logged("[PreLogin] GoToState: RemoteGameOptionsResponse"));
            var defs = Get<GameDefManager>();
            Assert.Equal("金币", defs.GetPropDefById(2001).name);
            Assert.Equal(4, defs.GetPropDefById(4001).type);
            Assert.Equal("李大牛", defs.GetNpcDefById(2).nickname);
            var options = Get<TFGameOption>();
            Assert.Equal(15, options.chestStayTime);
            Assert.Equal(LoginMode.WECHAT, options.loginMode);

            int updates = 0;
            // Counts raises of the update event on the context dispatcher, so the assertion after
            // the next call proves that one UpdateRemoteProperties call fires it exactly once.
            Get<IEventDispatcher>(ContextKeys.CONTEXT_DISPATCHER).AddListener(FarmEventType.SystemRemoteGameOptionsUpdated, () => updates++);
            // Key 5003 set to 20 moves chestStayTime from 15 to 20. Key 4001 set to 0 is expected
            // to give redGiftState 0 and to switch loginMode from WECHAT to GUESS.
            defs.UpdateRemoteProperties(new Dictionary<string, string> { ["4001"] = "0", ["5003"] = "20" });
            Assert.Equal(1, updates);
            Assert.Equal(20, options.chestStayTime);
            Assert.Equal(0, options.redGiftState);
            Assert.Equal(LoginMode.GUESS, options.loginMode);
        }
    }
}
