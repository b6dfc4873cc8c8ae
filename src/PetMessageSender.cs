/*
 * Sends the empty pet requests for fetching, adopting and feeding through the base sender's
 * SendMessage.
 */
using UnityEngine;

public class PetMessageSender : BasedMessageSender
{
    public void PetGetInfoRequest()
    {
        SendMessage(new CsGetPetHouse() { });
    }
    public void PetAdoptRequest()
    {
        SendMessage(new CsBuyPet() { });
    }
    public void PetFeedFoodRequest()
    {
        SendMessage(new CsFeedPetFood() { });
    }
}
