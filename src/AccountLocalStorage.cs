/*
 * Persists the access token and device identifier in PlayerPrefs under fixed keys. Reading an
 * unset key yields an empty string, which AccountManager treats as absent.
 */
using UnityEngine;


public class AccountLocalStorage
{
    private const string AccessTokenKey = "AccountLocalStorage.accessToken";
    private const string DeviceGuidKey = "AccountLocalStorage.deviceGuid";

    public string accessToken
    {
        get { return PlayerPrefs.GetString(AccessTokenKey); }
        set { PlayerPrefs.SetString(AccessTokenKey, value); }
    }

    public string deviceGuid
    {
        get { return PlayerPrefs.GetString(DeviceGuidKey); }
        set { PlayerPrefs.SetString(DeviceGuidKey, value); }
    }
}
