/*
 * Base for the farm's info panels. Init wires the quit button to HidePanel. Show records the panel
 * as TinyFarmInfoPanelController.totalActiveView, activates it, optionally requests the native ad
 * and calls OnShow. HidePanel requests the button sound, hides the ad, deactivates the panel and
 * clears its record. Show does nothing until the context dispatcher is injected.
 */
using Zalrevik;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class TinyFarmInfoPanelBaseView : Panel
{
    public Button QuitBtn;
    [FormerlySerializedAs("m_Plant")]
    public Farmland mFarmland;

    [Inject]
    public IEventDispatcher dispatcher { get; set; }

    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher contextDispatcher { get; set; }

    [Inject]
    public PlayerManager playerManager { get; set; }

    public virtual void Init()
    {
        QuitBtn.onClick.AddListener(HidePanel);
    }

    public virtual void Show(bool needNativeAD = true)
    {
        if (contextDispatcher == null)
        {
            return;
        }
        TinyFarmInfoPanelController.totalActiveView = this;
        gameObject.SetActive(true);

        if (needNativeAD)
        {
            contextDispatcher.Dispatch(FarmEventType.HallShowNativeAD);
        }

        OnShow();
    }
    public virtual void HidePanel()
    {
        contextDispatcher.Dispatch(FarmEventType.AudioPlayBtnSound);
        contextDispatcher.Dispatch(FarmEventType.HallHideNativeAD);
        gameObject.SetActive(false);
        // Only this panel's own record is cleared; a panel opened after it stays recorded.
        if (TinyFarmInfoPanelController.totalActiveView == this)
        {
            TinyFarmInfoPanelController.totalActiveView = null;
        }
        Hide();
    }
}
