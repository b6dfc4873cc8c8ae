/// <summary>
/// Looks messages up in one locale (Simplified Chinese when none is given) and fills in their
/// arguments.
/// </summary>
public class MessageSourceAccessor
{
    private readonly StaticMessageSource _messageSource;
    private readonly string _locale;

    public MessageSourceAccessor(StaticMessageSource messageSource, string defaultLocale)
    {
        _messageSource = messageSource;
        _locale = defaultLocale ?? Locale.SIMPLIFIED_CHINESE;
    }

    /// <summary>
    /// The code itself when no message is found, so a missing text shows its code.
    /// </summary>
    public string GetMessage(string code, params object[] args)
    {
        string msg = _messageSource.GetMessage(code, _locale);
        if (msg == null)
        {
            return code;
        }
        return args.Length > 0 ? string.Format(msg, args) : msg;
    }
}
