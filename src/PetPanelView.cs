/*
 * Draws the pet panel. With no pet it shows the adopt section. With a pet it shows the feed
 * section: a food gauge, remaining hours against the maximum, remaining feeds, the value of one
 * feed, and a sleeping or awake dog. Each button click becomes a view-dispatcher event, followed
 * by a ButtonSound event that the mediator turns into a sound. ShowPanel redraws from the player's
 * cached MyPetInfo, and UpdatePetInfo also sets the fed-enough flag the mediator reads before
 * allowing a feed.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DragonBones;

public class PetPanelView : TinyFarmInfoPanelBaseView
{
    public const string AdoptPetRequsetEvent = "PetPanelView_AdoptPetRequsetEvent";
    public const string FedPetRequsetEvent = "PetPanelView_FedPetRequsetEvent";

    public GameObject AdoptPet;
    public GameObject FedPet;
    public GameObject DogPrefab;
    public GameObject SleepDogPrefab;
    public Button QuitAdopt;
    public Button QuitFedPet;
    public Button AdoptBtn;
    public Button FedBtn;
    public Image Slider;
    public Text PetStateInfo;
    public Text RemainTime;
    public Text RemainCount;
    public Text FedInfo;
    public UnityArmatureComponent DogDragon;
    public UnityDragonBonesData DogData;

    public PetClass pet;

    bool _delayUpdateVisual;//延迟读取标识
    /// <summary>
    /// Written only by UpdatePetInfo when a pet exists; with no pet it keeps its previous value.
    /// </summary>
    bool theDogIsFedEnough = false;//喂的是否了

    /// <summary>
    /// Each call adds another listener to every button, so this should run once; the mediator calls
    /// it in OnRegister.
    /// </summary>
    public override void Init()
    {
        QuitAdopt.onClick.AddListener(QuitAdoptPanel);
        QuitFedPet.onClick.AddListener(QuitFedPanel);
        AdoptBtn.onClick.AddListener(OnAdoptPet);
        FedBtn.onClick.AddListener(OnFedPet);
    }

    private void QuitAdoptPanel()
    {
        gameObject.SetActive(false);
        dispatcher.Dispatch(AudioType.ButtonSound);
    }
    private void QuitFedPanel()
    {
        gameObject.SetActive(false);
        dispatcher.Dispatch(AudioType.ButtonSound);
    }
    private void OnAdoptPet()
    {
        dispatcher.Dispatch(AdoptPetRequsetEvent);
        dispatcher.Dispatch(AudioType.ButtonSound);
    }
    private void OnFedPet()
    {
        dispatcher.Dispatch(FedPetRequsetEvent);
        dispatcher.Dispatch(AudioType.ButtonSound);
    }

    public void ShowPanel()
    {
        // Re-enables input on the panel's CanvasGroup and hides both sections; UpdatePetInfo then
        // reveals the one that applies.
        transform.GetComponent<CanvasGroup>().interactable = true;
        transform.GetComponent<CanvasGroup>().blocksRaycasts = true;
        gameObject.SetActive(true);
        AdoptPet.gameObject.SetActive(false);
        FedPet.gameObject.SetActive(false);
        UpdatePetInfo(playerManager.player.MyPetInfo);
    }

    public void UpdatePetInfo(PetClass pet)
    {
        this.pet = pet;
        // This early return leaves the feed section and dog scales as they were, which ShowPanel
        // has already reset.
        if (!pet.havePet) {//无宠物出现领养按钮
            AdoptPet.gameObject.SetActive(true);
            return;
        }
        AdoptPet.gameObject.SetActive(false);
        FedPet.gameObject.SetActive(true);
        // remainFoodCount / 60 gives hours. For example, 150 with a maximum of 6 gives 2.5 / 6 ≈
        // 0.42; Image.fillAmount clamps the result to 0..1.
        Slider.fillAmount = pet.remainFoodCount / 60f / pet.maxFoodCount;
        string remain = ReturnRemainHalfHour(pet.remainFoodCount);
        string maxCount = pet.maxFoodCount.ToString();

        // Both strings are parsed back to compare. For example, remain "6.5" against max "6" shows
        // "6" and marks the dog fed enough.
        if (float.Parse(remain) >= float.Parse(maxCount))
        {
            remain = maxCount;
            theDogIsFedEnough = true;
        }
        else {
            theDogIsFedEnough = false;
        }
        RemainTime.text = string.Format(R.strings.common_remainHour, remain, maxCount);
        RemainCount.text = string.Format(R.strings.pet_remainFedCount, pet.remainFedCount);
        FedInfo.text = string.Format(R.strings.pet_fedOnceValue, pet.fedValue);
        // Both dogs are hidden first so that ChangeDog can scale up exactly one of them.
        SleepDogPrefab.transform.localScale = Vector3.zero;
        DogPrefab.transform.localScale = Vector3.zero;
        ChangeDog();
    }

    public void ChangeDog()
    {
        // Reads this.pet, so UpdatePetInfo must have set it first. Only an exact 0 shows the
        // sleeping dog with the rest-state text.
        if (pet.remainFoodCount == 0)
        {
            SleepDogPrefab.transform.localScale = new Vector3(150f, 150f, 150f);
            PetStateInfo.text = R.strings.pet_restState;
            return;
        }
        DogPrefab.transform.localScale = new Vector3(150f, 150f, 150f);
        PetStateInfo.text = R.strings.pet_protectState;
    }

    /// <summary>
    /// Rounds a count in sixtieths of an hour up to half hours. A remainder above 30 adds a whole
    /// hour, 1–30 adds a half, and 0 adds nothing. For example, 95 gives 1 + 1 = "2", 75 gives
    /// "1.5" and 120 gives "2".
    /// </summary>
    private string ReturnRemainHalfHour(int remainfoodCount)
    {
        int wholeHours = remainfoodCount / 60;
        float halfHours = remainfoodCount % 60;
        halfHours = halfHours > 30 ? 1 : halfHours == 0 ? 0 : 0.5f;
        return (wholeHours + halfHours).ToString();
    }

    public bool ReturnTheDogIsFedEnough()
    {
        return theDogIsFedEnough;
    }

}
