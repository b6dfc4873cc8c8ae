/*
 * Connects the pet panel view to the rest of the app. OnRegister initializes the view, then
 * listens for the view's adopt, feed and button-sound events and for PetGetInfoSuccess on the
 * context. Adopt and feed requests are dispatched only from the callback passed to ShowRewarded.
 * Each incoming pet model is handed to the view to redraw.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class PetPanelMediator : EventMediator
{
    [Inject]
    public PetPanelView view { get; set; }
    [Inject]
    public AdsServiceLike serviceLike { get; set; }

    public override void OnRegister()
    {
        view.Init();
        view.dispatcher.AddListener(PetPanelView.AdoptPetRequsetEvent, AdoptPetRequset);
        view.dispatcher.AddListener(PetPanelView.FedPetRequsetEvent, FedPetRequsetEvent);
        view.dispatcher.AddListener(AudioType.ButtonSound, PlayBtnSound);
        dispatcher.AddListener(FarmEventType.PetGetInfoSuccess, FreshPetInfo);
    }
    private void PlayBtnSound()
    {
        dispatcher.Dispatch(FarmEventType.AudioPlayBtnSound);
    }

    private void AdoptPetRequset(IEvent data)
    {
        // The adopt request is dispatched from inside the rewarded-ad callback, not directly on
        // click.
        serviceLike.ShowRewarded(EventSource.PetBuy, () =>
        {
            dispatcher.Dispatch(FarmEventType.PetAdoptRequest);
        });
    }

    private void FedPetRequsetEvent()
    {
        // The flag was set by the view's last UpdatePetInfo, so feeding is refused with a notice
        // once the shown remaining time reached the maximum.
        if (view.ReturnTheDogIsFedEnough())
        {
            FarmLandNotice.ShowNotice(R.strings.pet_dogIsFedEnough);
            return;
        }
        serviceLike.ShowRewarded(EventSource.PetFeedFood, () =>
        {
            dispatcher.Dispatch(FarmEventType.PetFedRequest);
        });
    }
    private void FreshPetInfo(IEvent data)
    {
        PetClass pet = (PetClass)data.data;
        view.UpdatePetInfo(pet);
    }

    private PetClass GetPet()
    {
        // Builds a random pet. Unity's integer Random.Range excludes the upper bound, so
        // maxFoodCount is 6–10, remainFedCount 0–9 and remainFoodCount 0–1.
        PetClass pet = new PetClass
        {
            fedValue = 1,
            havePet = true,
            maxFoodCount = Random.Range(6, 11),
            remainFedCount = Random.Range(0, 10),
            remainFoodCount = Random.Range(0, 2)
        };
        return pet;
    }

}
