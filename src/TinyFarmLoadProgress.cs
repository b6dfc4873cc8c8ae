/*
 * Holds the progress weight of each loading step and an enum naming the steps.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

/// <summary>
/// 加载进度的具体定义，这个定义不是相信的加载进度，
/// 而是定义了哪些模块依赖哪些模块，当被依赖模块执行加载后会想加载系统发送一个通知，
/// 而这个系统会报被依赖的模块执行完毕
/// </summary>
public class TinyFarmLoadProgress
{
    /// <summary>
    /// The constant weights add up to 1.
    /// </summary>
    public const float HallViewLoadComplete = 0.1f;

    public const float PetLoadComplete = 0.1f;

    public const float BtnGroupLoadComplete = 0.2f;

    public const float GetUserInfoComplete = 0.1f;

    public const float GetCarBoxInfoComplete = 0.1f;
    /// <summary>
    /// Unlike the weights above it, this is a static field and not const, so any code can change it
    /// at run time and readers always see the current value.
    /// </summary>
    public static float ScInfoLoadCompleteProgress = 0.59999996f;

    public const float GetFarmlandListComplete = 0.1f;

    public const float GetSpeedUpComplete = 0.1f;

    public const float GetGameOptionComplete = 0.2f;


    /// <summary>
    /// Members take the values 0 to 7 in order, so inserting one shifts every later value.
    /// </summary>
    public enum ProgressEnum
    {
        //各个子进度
        HallViewLoadComplete, PetLoadComplete, BtnGroupLoadComplete, GetUserInfoComplete, GetCarBoxInfoComplete, GetFarmlandListComplete, GetSpeedUpComplete, UserEnterGameComplete,
    }
}
