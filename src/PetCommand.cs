/*
 * Retained command that forwards three pet context events (info, adopt and feed) to the matching
 * PetMessageSender calls. Retain keeps it alive after Execute so its listeners stay subscribed.
 * The handlers take no event data.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.command.impl;

public class PetCommand : EventCommand
{
    [Inject]//p消息
    public PetMessageSender messageSender { get; set; }

    public override void Execute()
    {
        Retain();
        dispatcher.AddListener(FarmEventType.PetGetInfoRequest, PetGetInfoRequest);
        dispatcher.AddListener(FarmEventType.PetAdoptRequest, PetAdoptRequest);
        dispatcher.AddListener(FarmEventType.PetFedRequest, PetFeedFoodRequest);
    }

    private void PetGetInfoRequest()
    {
        messageSender.PetGetInfoRequest();
    }

    private void PetAdoptRequest()
    {
       messageSender.PetAdoptRequest();
    }

    private void PetFeedFoodRequest()
    {
        messageSender.PetFeedFoodRequest();
    }
}
