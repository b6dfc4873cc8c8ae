/*
 * Govern panel that stores the plot and building sprite passed to ShowPanel. On a button click it
 * sends that stored plot to its mediator.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class GovernInfoPanelView : TinyFarmInfoPanelBaseView
{
    [HideInInspector]
    public string ADGovernEvent = "GovernInfoPanelView_ADGovernEvent";
    public Button ADGovernBtn;
    public Image BuildingSprite;

    public override void Init()
    {
        base.Init();
        ADGovernBtn.onClick.AddListener(ADGovernRequest);
    }

    public void ShowPanel(Farmland sickFarmland, Sprite spr)
    {
        mFarmland = sickFarmland;
        BuildingSprite.sprite = spr;
        BuildingSprite.SetNativeSize();
        base.Show(true);
    }

    public void ADGovernRequest()
    {
        dispatcher.Dispatch(AudioType.ButtonSound);
        // A click before any ShowPanel, with no plot stored, only plays the sound.
        if (mFarmland == null)
        {
            return;
        }
        dispatcher.Dispatch(ADGovernEvent, mFarmland);
    }
}
