/*
 * Works out the profile names for the running build: channel, build type and an optional server
 * type. Unless customProfile is true, the passed channel and build type are replaced by a value
 * read from Android metadata and by Debug.isDebugBuild. The chosen channel and build type are also
 * stored in static fields for later readers.
 */
using System;
using System.Collections.Generic;
using Zalrevik;
using UnityEngine;

public class EnvCfg {
    public static AppChannelType ChannelType;
    public static AppBuildType BuildType;

    public static string[] GetProfiles(bool customProfile = false, AppChannelType channelType = AppChannelType.demo, AppBuildType buildType = AppBuildType.debug) {
        if (!customProfile) {
            channelType = GetChannelByNative();
            buildType = GetBuildType();
        }

        ChannelType = channelType;
        BuildType = buildType;

        // A server type is read only on Android. On other platforms it stays null, and the
        // whitespace check below leaves it out.
        string serverType = GetServerType();

        // Order is channel, build type, then server type. For example, the demo channel, a debug
        // build and a server type "x" give ["demo", "debug", "x"].
        var results = new List<string>();
        results.Add(channelType.ToString());
        results.Add(buildType.ToString());
        if (!String.IsNullOrWhiteSpace(serverType)) {
            results.Add(serverType);
        }

        Debug.LogFormat("[Env] channelType = {0}, buildType = {1}, serverType = {2}", channelType, buildType, serverType);
        return results.ToArray();
    }

    static string GetServerType() {
        string serverType = null;
        if (Application.platform == RuntimePlatform.Android) {
            serverType = AndroidUtils.GetMetaDataValue("app.server-type");
        }

        return serverType;
    }

    static AppChannelType GetChannelByNative() {
        return GetChannelByAndroid();
    }

    static AppChannelType GetChannelByAndroid() {
        AppChannelType channel = AppChannelType.demo;
        // If TryParse fails on the metadata value, the demo default is kept.
        if (EnumUtils.TryParse(AndroidUtils.GetMetaDataValue("renrerio.sdk-type"), out AppChannelType ct)) {
            channel = ct;
        }

        return channel;
    }

    static AppBuildType GetBuildType() {
        // Debug.isDebugBuild is also true in the Unity Editor, so Editor runs report debug.
        AppBuildType buildType = AppBuildType.release;
        if (Debug.isDebugBuild) {
            buildType = AppBuildType.debug;
        }

        return buildType;
    }
}
