/*
 * Builds a message source of localized strings from the game definitions' string items, adding
 * each code in simplified Chinese and in English, and exposes it through MessageSourceAccessor.
 * Create sets the fields and calls Initialize itself; under injection, Initialize runs as the
 * post-construct step after GameDefManager is injected.
 */
using UnityEngine;


public class I18nCfg {

    public static I18nCfg Create(string defaultLocale, GameDefManager gameDefManager) {
        var i18nCfg = new I18nCfg() {
                DefaultLocale = defaultLocale,
                GameDefManager = gameDefManager
        };
        i18nCfg.Initialize();
        return i18nCfg;
    }

    public string DefaultLocale;
    StaticMessageSource _messageSource;
    MessageSourceAccessor _messageSourceAccessor;

    [Inject] public GameDefManager GameDefManager { get; set; }

    public MessageSourceAccessor MessageSourceAccessor => _messageSourceAccessor;

    [PostConstruct]
    public void Initialize() {
        var source = new StaticMessageSource();
        var raws = GameDefManager.GetStringItems();

        // If there are no string items, the source stays empty but the accessor is still created.
        if(raws != null) {
            foreach (var raw in raws) {
                AddMessageTo(source, raw.code, Locale.SIMPLIFIED_CHINESE, raw.zhcnValue);
                AddMessageTo(source, raw.code, Locale.ENGLISH, raw.enValue);
            }
        }

        _messageSource = source;
        _messageSourceAccessor = new MessageSourceAccessor(source, null);
    }

    void AddMessageTo(StaticMessageSource source, string code, string locale, string msg) {
        // A blank code or text is skipped for that locale only, so an item can end up in just one
        // of the two languages.
        if (StringUtils.HasText(code) && StringUtils.HasText(msg)) {
            source.AddMessage(code, locale, msg);
        }
    }
}
