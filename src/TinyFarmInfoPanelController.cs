/*
 * Opens each info panel lazily and caches it under this object. Each property asks the injected
 * PopupMediator for its panel only while its field is null, then OpenPanel reparents the panel
 * here, calls Show and hands it back through the out parameter into the field. Later reads return
 * the cached panel without calling Show again. totalActiveView is static state shared by every
 * panel: their Show and HidePanel write it, and the mediator's HideTotalActiveInfoPanel reads it.
 * ADRect and canvas tell the mediator where to place the native ad.
 */
using Zalrevik;
using strange.extensions.mediation.impl;
using UnityEngine;
using View = strange.extensions.mediation.impl.View;

public class TinyFarmInfoPanelController : View
{
    [Inject]
    public PopupMediator popupMediator { get; set; }

    /// <summary>
    /// Holds the last info panel opened through TinyFarmInfoPanelBaseView.Show, shared across all
    /// instances; that panel's HidePanel clears it.
    /// </summary>
    [HideInInspector]
    public static TinyFarmInfoPanelBaseView totalActiveView;
    public Transform ADRect;
    public Canvas canvas;


    //所有的info panel
    PlantPlantInfoPanelView m_PlantPanel;
    public PlantPlantInfoPanelView PlantPanel
    {
        get
        {
            if (m_PlantPanel == null)
            {
                OpenPanel(PanelKeys.PlantPlantInfoPanel, out m_PlantPanel);
            }
            return m_PlantPanel;
        }
    }
    GrowingSpeedUPInfoPanelView m_GrowingSpeedUpPanel;
    public GrowingSpeedUPInfoPanelView GrowingSpeedUpPanel
    {
        get
        {
            if (m_GrowingSpeedUpPanel == null)
            {
                OpenPanel(PanelKeys.GrowingSpeedUPInfoPanel, out m_GrowingSpeedUpPanel);
            }
            return m_GrowingSpeedUpPanel;
        }
    }
    GovernInfoPanelView m_GovernPanel;
    public GovernInfoPanelView GovernPanel
    {
        get
        {
            if (m_GovernPanel == null)
            {
                OpenPanel(PanelKeys.GovernInfoPanel, out m_GovernPanel);
            }
            return m_GovernPanel;
        }
    }
    WarehouseInfoPanelView m_WareHousePanel;
    public WarehouseInfoPanelView WareHousePanel
    {
        get
        {
            if (m_WareHousePanel == null)
            {
                OpenPanel(PanelKeys.WarehouseInfoPanel, out m_WareHousePanel);
            }
            return m_WareHousePanel;
        }
    }
    OrderFormInfoPanelView m_OrderFormPanel;
    public OrderFormInfoPanelView OrderFormPanel
    {
        get
        {
            if (m_OrderFormPanel ==null)
            {
                OpenPanel(PanelKeys.OrderFormInfoPanel, out m_OrderFormPanel);
            }
            // The CanvasGroup is made interactable and raycast-blocking on every read, not only on
            // first open, so this panel must carry a CanvasGroup.
            m_OrderFormPanel.GetComponent<CanvasGroup>().interactable = true;
            m_OrderFormPanel.GetComponent<CanvasGroup>().blocksRaycasts = true ;
            return m_OrderFormPanel;
        }
    }
    ChestInfoPanelView m_ChestPanel;
    public ChestInfoPanelView ChestPanel
    {
        get
        {
            if (m_ChestPanel ==null)
            {
                OpenPanel(PanelKeys.ChestInfoPanel, out m_ChestPanel);
            }
            return m_ChestPanel;
        }
    }
    TransportCarInfoPanelView m_TransportCarPanel;
    public TransportCarInfoPanelView TransportCarPanel
    {
        get
        {
            if (m_TransportCarPanel ==null)
            {
                OpenPanel(PanelKeys.TransportCarInfoPanel, out m_TransportCarPanel);
            }
            return m_TransportCarPanel;
        }
    }
    GlobalSpeedUPInfoPanelView m_GlobalSpeedUpPanel;
    public GlobalSpeedUPInfoPanelView GlobalSpeedUpPanel
    {
        get
        {
            if (m_GlobalSpeedUpPanel == null)
            {
                OpenPanel(PanelKeys.GlobalSpeedUpInfoPanel, out m_GlobalSpeedUpPanel);
            }
            return m_GlobalSpeedUpPanel;
        }
    }
    PetPanelView m_PetPanel;
    public PetPanelView PetPanel
    {
        get
        {
            if (m_PetPanel == null)
            {
                OpenPanel(PanelKeys.PetPanel, out m_PetPanel);
            }
            return m_PetPanel;
        }
    }

    UserInfoPanelView m_UserPanel;
    public UserInfoPanelView UserPanel
    {
        get
        {
            if (m_UserPanel == null)
            {
                OpenPanel(PanelKeys.UserPanel, out m_UserPanel);
            }
            return m_UserPanel;
        }
    }

    /// <summary>
    /// Same steps as OpenPanel, but the panel comes from PopupMediator.GetPanel&lt;T&gt;; neither
    /// method caches, only the properties above do.
    /// </summary>
    public T GetPanel<T>(PanelKeys panelkey,out T panel) where T:Panel
    {
	    var pane = popupMediator.GetPanel<T>(panelkey);
	    panel = pane;
        pane.transform.SetParent(this.transform,false);
        pane.Show();
        return pane;
    }

    public T OpenPanel<T>(PanelKeys panelkey ,out T panel) where T :Panel
    {
        // The cast throws if the key opens a panel of another type.
        T pane = (T)popupMediator.OpenPanel(panelkey);
        panel = pane;

        // Passing false keeps the panel's local layout values instead of its old world placement
        // once it sits under this object.
        pane.transform.SetParent(this.transform, false);
        pane.Show();
        return pane;
    }
    
}
