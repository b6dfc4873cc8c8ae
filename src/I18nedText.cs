/*
 * Sets the Text on this object or a parent from MessageCode and MessageArgs. Start fetches the
 * accessor and dispatcher from the container when injection left them null, then fills the text.
 * SetParams and SetMessage refill it at once.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.UI;

public class I18nedText : MonoBehaviour
{
    [Inject] private MessageSourceAccessor messageSourceAccessor { get; set; }
    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    private IEventDispatcher eventDispatcher { get; set; }

    public string MessageCode;
    public object[] MessageArgs;
    private bool _hasMessageArgs;

    void Start()
    {
        if (messageSourceAccessor == null)
        {
            messageSourceAccessor = StrangeIocUtils.GetInstance<MessageSourceAccessor>();
        }
        if (eventDispatcher == null)
        {
            eventDispatcher = StrangeIocUtils.GetContextDispatcher();
        }
        UpdateText();
    }

    public void SetParams(params object[] args)
    {
        MessageArgs = args;
        OnLocaleChanged();
    }

    public void SetMessage(string messageCode, params object[] args)
    {
        MessageCode = messageCode;
        MessageArgs = args;
        OnLocaleChanged();
    }

    private void OnLocaleChanged()
    {
        UpdateText();
    }

    private void UpdateText()
    {
        string messageText = GetMessage();
        if (messageText != null)
        {
            // GetComponentInParent checks this GameObject first and then its ancestors. A null
            // message leaves the current text untouched.
            Text text = GetComponentInParent<Text>();
            if (text != null)
            {
                text.text = messageText;
            }
        }
    }

    private string GetMessage()
    {
        // An empty MessageCode or a missing accessor yields null. So SetParams or SetMessage
        // called before Start, with nothing injected, leaves the text as it was.
        if (StringUtils.HasText(MessageCode) && messageSourceAccessor != null)
        {
            if (MessageArgs != null)
            {
                return messageSourceAccessor.GetMessage(MessageCode, MessageArgs);
            }
            else
            {
                if (_hasMessageArgs)
                {
                    return messageSourceAccessor.GetMessage(MessageCode, " ");
                }
                else
                {
                    return messageSourceAccessor.GetMessage(MessageCode);
                }
            }
        }
        return null;
    }
}
