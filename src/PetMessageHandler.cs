/*
 * Turns the server's pet replies into the client's pet model and announces it. Execute retains the
 * command and registers three handlers on the message dispatcher. Each handler casts its reply,
 * converts the reply's petHouse through ReturnPetInfo and stores the result as the player's
 * MyPetInfo. It then dispatches PetGetInfoSuccess with that model on the context dispatcher, which
 * PetPanelMediator listens for. Adoption also shows a success notice before the event goes out.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;

public class PetMessageHandler : EventCommand
{
    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }
    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher contextDispathcer { get; set; }
    [Inject]
    public PlayerManager playerManager { get; set; }
    [Inject]
    public GameDefManager defManager { get; set; }
    public override void Execute()
    {
        Debug.Log("[pet] PetMessageHandler start.");
        // Retain keeps this command alive after Execute returns, so the three listeners registered
        // below stay in effect.
        Retain();

        messageDispatcher.AddListener(FarmMessageType.pet_getPetInfo, pet_getPetInfo);
        messageDispatcher.AddListener(FarmMessageType.pet_feedPetFood, pet_feedPetFood);
        messageDispatcher.AddListener(FarmMessageType.pet_buyPet, pet_buyPet);
        Debug.Log("[pet] PetMessageHandler Initialized.");
    }

    private void pet_getPetInfo(IEvent data)
    {
        ScGetPetHouse resp = (ScGetPetHouse)data.data;
        PetClass myPetInfo = ReturnPetInfo(resp.petHouse);
        playerManager.player.MyPetInfo = myPetInfo;
        contextDispathcer.Dispatch(FarmEventType.PetGetInfoSuccess, myPetInfo);
        Debug.LogWarning("获取宠物信息成功");
    }

    private void pet_feedPetFood(IEvent data)
    {
        ScFeedPetFood resp = (ScFeedPetFood)data.data;
        PetClass myPetInfo = ReturnPetInfo(resp.petHouse);
        playerManager.player.MyPetInfo = myPetInfo;
        contextDispathcer.Dispatch(FarmEventType.PetGetInfoSuccess, myPetInfo);
        Debug.LogWarning("喂养宠物成功");
    }
    private void pet_buyPet(IEvent data)
    {
        ScBuyPet resp = (ScBuyPet)data.data;
        PetClass myPetInfo = ReturnPetInfo(resp.petHouse);
        playerManager.player.MyPetInfo = myPetInfo;
        // The adoption notice is shown before the model is broadcast, so it appears even if no
        // panel is listening.
        FarmLandNotice.ShowNotice(R.strings.pet_adpotSuccess);
        contextDispathcer.Dispatch(FarmEventType.PetGetInfoSuccess, myPetInfo);
        Debug.LogWarning("领养宠物成功");
    }

    //类型转换
    private PetClass ReturnPetInfo(PsPetHouse info)
    {
        // havePet is true only for a positive state code. The countdown is divided by 60, but the
        // two game options are divided by 3600, so remainFoodCount stays 60 times finer than
        // maxFoodCount; PetPanelView divides it by 60 again before comparing the two.
        return new PetClass
        {
            havePet = info.petStateCode > 0,
            remainFedCount = info.remainingFeedTimes,
            remainFoodCount = info.defenseEndCountDown / 60,
            fedValue = defManager.gameOptions.PetFedValue / 3600,
            maxFoodCount = defManager.gameOptions.PetMaxDefenceTime / 3600
        };
    }
}
