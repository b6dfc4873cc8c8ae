/*
 * Opens and closes views from the injected ViewFactory under the Canvas/UIRoot object of the
 * context view, keeping a stack of Panels. OpenPanel pauses the current top and pushes the new
 * Panel. PopPanel removes the top and shows the one beneath it. RedirectTo destroys the whole
 * stack and then opens one view. Initialize runs as PostConstruct, after injection, because it
 * reads contextView.
 */
using System.Collections.Generic;
using strange.extensions.context.api;
using UnityEngine;

public class PopupMediator
{
    private GameObject _rootObject;
    public Transform Canvas;
    public object currentPanelName { get { return _currentPanelName; } }
    private object _currentPanelName;

    [Inject(ContextKeys.CONTEXT_VIEW)]
    public GameObject contextView { get; set; }

    [Inject]
    public ViewFactory viewFactory { get; set; }

    [PostConstruct]
    public void Initialize()
    {
        Canvas = contextView.transform.Find("Canvas");
        // If the context view has no Canvas/UIRoot child, Find returns null and .gameObject
        // throws.
        _rootObject = contextView.transform.Find("Canvas/UIRoot").gameObject;
    }

    public object GetPanel(object name)
    {
        var view = viewFactory.GetView(name);
        if (view == null)
        {
            Debug.LogWarning($"Not found view {name}");
            return null;
        }
        return view;
    }

    public T GetPanel<T>(PanelKeys panel) where T : Panel
    {
        var view = viewFactory.GetView(panel);
        if (view == null)
        {
            Debug.LogErrorFormat("场景中不存在该{0}界面预制", panel);
        }
        return view as T;
    }

    public object OpenPanel(object name)
    {
        var view = viewFactory.GetView(name);
        if (view == null)
        {
            Debug.LogWarning($"Not found view {name}");
            return null;
        }

        GameObject go = null;
        if (view is Component com)
        {
            go = com.gameObject;
        }

        bool hasSetParent = false;
        // Only views with no parent yet are moved into UIRoot and bound to the context. A panel
        // opened again keeps its place and its registration.
        if (go != null && go.transform.parent == null)
        {
            go.transform.SetParent(_rootObject.transform, false);
            go.transform.localPosition = Vector3.zero;
            hasSetParent = true;
        }

        Panel panelModule = null;
        if (view is Panel panel)
        {
            panelModule = panel;
            if (hasSetParent)
            {
                panel.BindToContext();
            }
            panelModule.panelName = name;
        }
        else if (go != null)
        {
            // Views that are not Panels are only activated. They never enter the stack, so
            // PopPanel cannot close them.
            go.SetActive(true);
        }

        // Only a Panel pauses the current top and is pushed, and the panel already on top is
        // shown again without being paused or pushed a second time.
        bool isOnTop = _panelStack.Count > 0 && _panelStack.Peek() == panelModule;
        if (panelModule != null && _panelStack.Count > 0 && !isOnTop)
        {
            _panelStack.Peek().OnPause();
        }

        if (panelModule != null)
        {
            if (!isOnTop)
            {
                _panelStack.Push(panelModule);
            }
            panelModule.OnShow();
        }


        _currentPanelName = name;
        return view;
    }

    /// <summary>
    /// 弹出栈顶的面板
    /// </summary>
    public void PopPanel(object name)
    {
        if (_panelStack.Count <= 0)
            return;
        // The cast throws for a view that is not a Panel. A null lookup compares unequal to the
        // top panel and only logs.
        Panel panel = (Panel)GetPanel(name);
        Panel topPanel = _panelStack.Peek();
        if (panel == topPanel)
        {
            _panelStack.Pop();
            topPanel.OnHide();
            if (_panelStack.Count >= 1)
            {
                // The panel beneath gets the full OnShow, which also moves it to last sibling and
                // dispatches ViewShow again.
                _panelStack.Peek().OnShow();
            }
        }
        else
        {
            Debug.LogError("栈顶界面不是此界面，请检查进出栈！！");
        }
    }

    private Stack<Panel> _panelStack = new Stack<Panel>();

    /// <summary>
    /// 弹出栈中所有面板
    /// </summary>
    public void RedirectTo(object name)
    {
        while (_panelStack.Count > 0)
        {
            Panel panel = _panelStack.Peek();
            panel.OnHide();
            // Panels here are destroyed, not just hidden, so references held to them must not be
            // reused.
            GameObject.Destroy(panel.gameObject);
            _panelStack.Pop();
        }
        OpenPanel(name);
    }
}
