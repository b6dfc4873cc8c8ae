/*
 * Mediator base that fills UI Text components from message codes through the injected
 * MessageSourceAccessor. BindLabelText finds a Text, records it with its code and sets its text at
 * once. OnLocaleChanged0 takes a locale event, refreshes every recorded label and then passes the
 * locale to the virtual OnLocaleChanged hook.
 */
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class I18nSupportedMediator : EventMediator
{
    [Inject]
    public MessageSourceAccessor messageSourceAccessor { get; set; }

    protected string getString(string code, params object[] args)
    {
        if (messageSourceAccessor == null)
        {
            Debug.LogWarning("[I18nSupportedMediator] MessageSourceAccessor Null");
            // Returning null instead of the code means a bound label is set to null text, not to
            // its key, when no accessor is injected.
            return null;
        }
        return messageSourceAccessor.GetMessage(code, args);
    }

    bool _localeChangedSupport = false;

    protected bool LocaleChangedSupport
    {
        get => _localeChangedSupport;
        set
        {
            if (value != _localeChangedSupport)
            {
                _localeChangedSupport = value;
            }
        }
    }

    /// <summary>
    /// 语言切换后通知下级组件更新
    /// </summary>
    private void OnLocaleChanged0(IEvent e)
    {
        UpdateLabelTexts();
        // Labels are refreshed before the hook runs, so overrides see updated bound texts. The
        // event data must be a string or the cast throws.
        OnLocaleChanged((string)e.data);
    }

    /// <summary>
    /// 子类重新这个方法非常重要，它可以重新获取本语言下的文言。
    /// 能重载,这个也重要，什么界面什么什么的都能重载
    /// </summary>
    protected virtual void OnLocaleChanged(string locale)
    {
    }

    #region 多语言文本管理

    /// <summary>
    /// Items are only ever added and never removed, so binding the same Text twice records it twice
    /// and refreshes it twice.
    /// </summary>
    private IList<I18nTextItem> _i18NTextItems = new List<I18nTextItem>();

    class I18nTextItem
    {
        public readonly Text textObj;
        public readonly string code;

        public I18nTextItem(Text textObj, string code)
        {
            this.textObj = textObj;
            this.code = code;
        }
    }

    /// <summary>
    /// 绑定多语言文本
    /// </summary>
    protected void BindLabelText(Text textObject, string code)
    {
        if (textObject != null)
        {
            I18nTextItem text = new I18nTextItem(textObject, code);
            _i18NTextItems.Add(text);
            UpdateLabelTexts(text);
        }
    }

    /// <summary>
    /// 绑定多语言
    /// </summary>
    protected void BindLabelText(GameObject gameObj, string code)
    {
        if (gameObj == null)
        {
            return;
        }

        // Only a Text on this GameObject is used. Unlike the Component overload, children are not
        // searched.
        Text text = gameObj.GetComponent<Text>();
        if (text != null)
        {
            BindLabelText(text, code);
            return;
        }
    }

    protected void BindLabelText(Component component, string code)
    {
        if (null == component)
        {
            return;
        }

        Text text = null;
        if (component is Text)
        {
            text = (Text)component;
            BindLabelText(text, code);
            return;
        }

        text = component.GetComponent<Text>();
        if (text != null)
        {
            BindLabelText(text, code);
            return;
        }

        // The lookup order is the component itself, then a Text on its GameObject, then the first
        // Text in its children. If none matches, the call does nothing.
        text = component.GetComponentInChildren<Text>();
        if (text != null)
        {
            BindLabelText(text, code);
            return;
        }
    }

    /// <summary>
    /// 更新组件的所有文本
    /// </summary>
    private void UpdateLabelTexts()
    {
        foreach (var item in _i18NTextItems)
        {
            UpdateLabelTexts(item);
        }
    }

    private void UpdateLabelTexts(I18nTextItem text)
    {
        // Items with an empty code are skipped and keep their current text. No arguments are
        // passed, so each code is resolved without format values.
        if (text != null && text.textObj != null && StringUtils.HasText(text.code))
        {
            text.textObj.text = getString(text.code);
        }
    }

    #endregion

}
