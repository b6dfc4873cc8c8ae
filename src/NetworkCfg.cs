/*
 * Binds the message mapping, message dispatcher and HTTP message channel into the injection
 * context, then points that channel at the game service URL. The mapping is bound as a ready value
 * so that MessageCfg later fills this same instance.
 */
using strange.extensions.context.impl;

public class NetworkCfg {

    public void DoContextConfig(MVCSContext context) {
        var twoWayMapping = newTwoWayMessageMapping();
        context.injectionBinder.Bind<TwoWayMessageMapping>().ToValue(twoWayMapping);
        context.injectionBinder.Bind<IMessageDispatcher>().To<MessageDispatcher>().ToSingleton();
        context.injectionBinder.Bind<IMessageChannel>().To<GameHttpService>().ToSingleton();

        // This must run after the bindings above, because it resolves the channel singleton they
        // declare. AppProperties must already be bound in the context.
        this.InstantiateBeans(context);
    }

    public void InstantiateBeans(MVCSContext context) {
        var gameProperties = context.injectionBinder.GetInstance<AppProperties>();
        // This cast is valid only because IMessageChannel is bound to GameHttpService just above.
        var httpService = (GameHttpService) context.injectionBinder.GetInstance<IMessageChannel>();
        httpService.serviceUrl = gameProperties.gameServiceUrl;
    }

    TwoWayMessageMapping newTwoWayMessageMapping() {
        return new TwoWayMessageMapping();
    }
}
