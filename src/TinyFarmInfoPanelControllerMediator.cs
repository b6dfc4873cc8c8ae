/*
 * Turns hall events into info-panel actions. Each open event reads the matching panel from the
 * injected TinyFarmInfoPanelController, which opens it on first use, and passes the event payload
 * to its ShowPanel. It then moves this object to the end of its parent's children so it draws
 * above its siblings. The mediator also places and closes the native ad through the ad service,
 * and hides whichever panel totalActiveView records. Listeners are added in OnRegister.
 */
using Zalrevik;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

public class TinyFarmInfoPanelControllerMediator : EventMediator
{
    [Inject]
    public TinyFarmInfoPanelController view { get; set; }

    [Inject]
    public AdsServiceLike adsService { get; set; }
    [Inject]
    public PopupMediator popupMediator { get; set; }
    /// <summary>
    /// 在这里面添加监听器
    /// </summary>
    public override void OnRegister()
    {
        dispatcher.AddListener(FarmEventType.HallOpenPlantInfoPanel, OpenPlantInfoPanel);
        dispatcher.AddListener(FarmEventType.HallOpenGrowingSpeedUPInfoPanel, OpenGrowingSpeedUPInfoPanel);
        dispatcher.AddListener(FarmEventType.HallOpenGovernInfoPanel, OpenGovernInfoPanel);
        dispatcher.AddListener(FarmEventType.HallOpenWarehouseInfoPanel, OpenWarehouseInfoPanel);
        dispatcher.AddListener(FarmEventType.HallOpenOrderFormInfoPanel, OpenOrderFormInfoPanel);
        dispatcher.AddListener(FarmEventType.HallOpenChestInfoPanel, OpenChestInfoPanel);
        dispatcher.AddListener(FarmEventType.HallOpenTransportCarInfoPanel, OpenTransportCarInfoPanel);
        dispatcher.AddListener(FarmEventType.HallOpenGlobalSpeedUpInfoPanel, OpenGlobalSpeedUpInfoPanel);
        dispatcher.AddListener(FarmEventType.HallOpenPetPanel, OpenPetPanel);
        dispatcher.AddListener(FarmEventType.HallOpenUserInfoPanel, OpenUserInfoPanel);

        dispatcher.AddListener(FarmEventType.HallShowNativeAD, ShowNativeAD);
        dispatcher.AddListener(FarmEventType.HallHideNativeAD, HideNativeAD);
        dispatcher.AddListener(FarmEventType.HallHideTotalActiveInfoPanel, HideTotalActiveInfoPanel);
    }


    void OpenPlantInfoPanel(IEvent data)
    {
        // The payload must be a Farmland; the cast throws for any other type.
        view.PlantPanel.ShowPanel((Farmland)data.data);
        transform.SetAsLastSibling();
    }
    void OpenGrowingSpeedUPInfoPanel(IEvent data)
    {
        view.GrowingSpeedUpPanel.ShowPanel((Farmland)data.data);
        transform.SetAsLastSibling();
    }
    void OpenGovernInfoPanel(IEvent data)
    {
        // The payload is an object array holding the Farmland first and its Sprite icon second.
        object[] datas = (object[])data.data;
        Farmland plant = (Farmland)datas[0];
        Sprite icon = (Sprite)datas[1];
        view.GovernPanel.ShowPanel(plant, icon);
        transform.SetAsLastSibling();
    }
    void OpenWarehouseInfoPanel(IEvent data)
    {
        view.WareHousePanel.ShowPanel();
        transform.SetAsLastSibling();
    }
    void OpenOrderFormInfoPanel(IEvent data)
    {
        view.OrderFormPanel.ShowPanel();
        transform.SetAsLastSibling();
    }
    void OpenChestInfoPanel(IEvent data)
    {
        view.ChestPanel.ShowPanel();
        transform.SetAsLastSibling();
    }
    void OpenTransportCarInfoPanel(IEvent data)
    {
        view.TransportCarPanel.ShowPanel();
        transform.SetAsLastSibling();
    }
    void OpenGlobalSpeedUpInfoPanel(IEvent data)
    {
        view.GlobalSpeedUpPanel.ShowPanel();
        transform.SetAsLastSibling();
    }
    void OpenPetPanel(IEvent data)
    {
        // PetGetInfoRequest goes out before ShowPanel, so any handler that answers synchronously
        // runs first.
        dispatcher.Dispatch(FarmEventType.PetGetInfoRequest);
        view.PetPanel.ShowPanel();
        transform.SetAsLastSibling();
    }
    void OpenUserInfoPanel(IEvent data)
    {
        view.UserPanel.ShowPanel();
        transform.SetAsLastSibling();
    }

    /// <summary>
    /// Registered without a parameter, so the payload is ignored. It deactivates the recorded panel
    /// directly instead of calling HidePanel: no button sound is requested and totalActiveView
    /// still holds the panel. The ad is closed either way.
    /// </summary>
    void HideTotalActiveInfoPanel()
    {
        if (TinyFarmInfoPanelController.totalActiveView != null)
        {
            TinyFarmInfoPanelController.totalActiveView.gameObject.SetActive(false);
        }
        HideNativeAD();
    }
    void ShowNativeAD(IEvent data)
    {
        var canvas = view.canvas;
        Rect rect;
        // With no payload, the ad fills the controller's ADRect. A caller can pass its own
        // RectTransform, and any other payload type throws on the cast. Either rectangle is
        // converted through Camera.main into Android screen space for the ad service.
        if (data.data==null)
        {
            rect = Zalrevik.GuiUtils.GetRectInCanvas(view.ADRect.GetComponent<RectTransform>(), canvas,
                Camera.main, Zalrevik.GuiUtils.SpaceType.AndroidScreen);
        }
        else
        {
            rect = GuiUtils.GetRectInCanvas((RectTransform)data.data, canvas,
                Camera.main, GuiUtils.SpaceType.AndroidScreen);
        }
        adsService.ShowNativeAd(EventSource.ShowNativeAd, rect);
    }

    /// <summary>
    /// Runs for HallHideNativeAD, whose payload it ignores, and from HideTotalActiveInfoPanel.
    /// </summary>
    void HideNativeAD()
    {
        adsService.CloseNativeAd();
    }
}
