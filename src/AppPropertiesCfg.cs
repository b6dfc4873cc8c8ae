/*
 * Fills an AppProperties object from three red-gift environment settings, the running platform's
 * short name and Application.version. It starts from the object that Env.GetProperties returns and
 * then overwrites those five fields.
 */
using Zalrevik;
using UnityEngine;

public class AppPropertiesCfg {

    public AppProperties CreateAppProperties(IEnvironment environment) {
        var properties = Env.GetProperties<AppProperties>();
        properties.providerAndroid = environment.GetProperty("red-gift.provider-android");
        properties.providerIos = environment.GetProperty("red-gift.provider-ios");
        properties.gpvOptionGameId = environment.GetProperty("red-gift.gpv-game-id");
        properties.runtimePlatform = GetRuntimePlatform();
        properties.versionName = Application.version;
        return properties;
    }

    /// <summary>
    /// Maps the Unity platform to a short name. iOS and Android are checked first, then the macOS
    /// player or editor, and every other platform, such as the Windows editor or Linux, falls
    /// through to "windows".
    /// </summary>
    string GetRuntimePlatform() {
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            return "ios";
        }

        if (Application.platform == RuntimePlatform.Android) {
            return "android";
        }

        if (Application.platform == RuntimePlatform.OSXPlayer
            || Application.platform == RuntimePlatform.OSXEditor) {
            return "macos";
        }

        return "windows";
    }
}
