/*
 * UI view shown and hidden through a CanvasGroup, which is added on first use if missing, together
 * with its active state. Each transition dispatches ViewShow or ViewClose with the panel as data.
 * Events go on its own dispatcher, which falls back to a new local EventDispatcher when none is
 * injected.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class Panel : View
{
    public const string ViewShow = "ViewShow";
    public const string ViewClose = "ViewClose";

    [SerializeField] private object _panelName;

    [SerializeField] private Button _closeButton;
    public Button closeButton { get { return _closeButton; } set { _closeButton = value; } }
    public object panelName { get { return _panelName; } set { _panelName = value; } }

    [Inject]
    public IEventDispatcher eventDispatcher
    {
        get
        {
            if (_eventDispatcher == null)
            {
                // A local dispatcher carries only listeners added to it directly, and a later
                // injection replaces it through the setter.
                _eventDispatcher = new EventDispatcher();
            }
            return _eventDispatcher;
        }
        set { _eventDispatcher = value; }
    }
    IEventDispatcher _eventDispatcher;

    CanvasGroup canvasGroup // 管理显示隐藏，降低内存消耗
    {
        get
        {
            if (_canvasGroup == null)
            {
                _canvasGroup = GetComponent<CanvasGroup>();
            }
            if (_canvasGroup == null)
            {
                _canvasGroup = gameObject.AddComponent<CanvasGroup>();
            }
            return _canvasGroup;
        }
    }
    CanvasGroup _canvasGroup;

    /// <summary>
    /// 在被popup打开的时候执行
    /// </summary>
    public void BindToContext()
    {
        // Bubbles the view up to its context once, and only when auto-registration is on and it is
        // not yet registered.
        if (autoRegisterWithContext && !registeredWithContext)
        {
            bubbleToContext(this, true, true);
        }
    }

    public void Show()
    {
        OnShow();
    }

    public virtual void OnShow()
    {
        canvasGroup.alpha = 1;
        canvasGroup.blocksRaycasts = true;
        canvasGroup.interactable = true;

        // Moving to last sibling draws this panel above the others under the same parent.
        transform.SetAsLastSibling();
        gameObject.SetActive(true);
        eventDispatcher.Dispatch(ViewShow, this);
    }

    public void Hide()
    {
        OnHide();
    }

    public virtual void OnHide()
    {
        canvasGroup.alpha = 0;
        canvasGroup.blocksRaycasts = false;
        canvasGroup.interactable = false;
        gameObject.SetActive(false);
        eventDispatcher.Dispatch(ViewClose, this);
    }

    /// <summary>
    /// Pausing blocks input but keeps the panel visible and active, while still dispatching
    /// ViewClose.
    /// </summary>
    public virtual void OnPause()
    {
        canvasGroup.blocksRaycasts = false;
        canvasGroup.interactable = false;

        eventDispatcher.Dispatch(ViewClose, this);
    }
}
