/*
 * Turns the Inspector-set channel, build type and hb-type number into a named map of string
 * settings, with "user-custom" as the default source name.
 */
using System.Collections.Generic;
using Zalrevik;
using UnityEngine;

public class AppCfgView : MonoBehaviour {
    [SerializeField] private bool customProfile;
    [SerializeField] private AppChannelType channelType;
    [SerializeField] private AppBuildType buildType;
    [SerializeField] private int hbType;

    PropertySource GetPropertySource(string _name = "user-custom") {
        var map = new Dictionary<string, string>();
        map["app-channel-type"] = channelType.ToString();
        // bool.ToString gives "True" or "False", so the lowering stores "true" or "false".
        map["debug"] = (buildType == AppBuildType.debug).ToString().ToLower();
        map["red-gift.hb-type"] = hbType.ToString();
        return new MapPropertySource(_name, map);
    }
}
