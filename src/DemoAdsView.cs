/// <summary>
/// The demo ads panel (PanelKeys.DemoAds); it adds nothing to Panel.
/// </summary>
public class DemoAdsView : Panel
{
}
