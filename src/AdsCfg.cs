/*
 * Chooses one ads service from the environment's ads-provider-type setting and exposes it through
 * adsService. env must be set before Initialize is called, and adsService stays null until
 * Initialize has run.
 */
using Zalrevik;
using UnityEngine;

public class AdsCfg {
    public IEnvironment env { get; set; }
    public AdsServiceLike adsService { get; private set; }

    public void Initialize() {
        // Noop is passed to Parse as the fallback value.
        AdsProvider provider = EnumUtils.Parse<AdsProvider>(env["ads-provider-type"], AdsProvider.Noop);
        Debug.LogFormat("[Ads] using provider: {0}", provider);

        AdsServiceLike s = null;
        if (provider == AdsProvider.Demo) {
            s = new DemoAdsService();
        } else if (provider == AdsProvider.Noop) {
            s = new NoopAdsService();
        } else if (provider == AdsProvider.TopOn) {
            var manager = new ToponAdManager() {
                environment = env
            };
            // The manager is initialized before it is published through adsService, so callers
            // never get an uninitialized one.
            manager.Initialize();
            s = manager;
        } else {
            // Any other enum value throws here, before the assignment below, so adsService keeps
            // its earlier value.
            throw new System.Exception($"Not found AdsProvider {provider}");
        }

        adsService = s;
    }
}
