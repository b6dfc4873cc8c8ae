/*
 * Shows the plant image and coin cost for one farmland and turns its two produce buttons into view
 * events that carry that farmland, each followed by a button-sound event.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlantPlantInfoPanelView : TinyFarmInfoPanelBaseView
{
    public const string NormalProduceEvent = nameof(PlantPlantInfoPanelView) +      "_NormalProduceEvent";
    public const string AdQuickProduceEvent = nameof(PlantPlantInfoPanelView) +     "_AdQuickProduceEvent";

    public Button ProduceBtn;
    public Button ADProduceBtn;
        
    public Image PlantInfoIamge;
    public Text CoinCost;
    [Inject]
    public FarmlandManager manager { get; set; }

    public override void Init()
    {
        base.Init();

        // Listeners are added on each Init call, so Init is meant to run once per view.
        ProduceBtn.onClick.AddListener(NormalProduceRequest);
        ADProduceBtn.onClick.AddListener(ADQuickProduceRequset);
    }


    
    /// <summary>
    /// Must run before the buttons do anything: it stores the farmland, loads the plant sprite from
    /// Resources by its path, sizes the image to the sprite and shows the cost.
    /// </summary>
    public void ShowPanel(Farmland farmlandInfo)
    {
        mFarmland = farmlandInfo;
        PlantInfoIamge.sprite = Resources.Load(mFarmland.plantImagePath, typeof(Sprite)) as Sprite;
        PlantInfoIamge.SetNativeSize();
        CoinCost.text = farmlandInfo.cost.ToString();
        Show(true);
    }
    
    void NormalProduceRequest()
    {
        // A tap before ShowPanel has set a farmland only logs a warning and dispatches nothing,
        // not even the sound.
        if (mFarmland == null)
        {
            Debug.LogWarning(R.strings.log_plantIsNull);
            return;
        }
        dispatcher.Dispatch(NormalProduceEvent, mFarmland);
        dispatcher.Dispatch(AudioType.ButtonSound);
    }

    void ADQuickProduceRequset()
    {
        if (mFarmland == null)
        {
            Debug.LogWarning(R.strings.log_plantIsNull);
            return;
        }
        dispatcher.Dispatch(AdQuickProduceEvent, mFarmland);
        dispatcher.Dispatch(AudioType.ButtonSound);
    }
}
