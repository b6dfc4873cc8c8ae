/*
 * Holds hall constants: two string keys and the numbered steps of the new-player guide.
 */
using UnityEngine;

// Hall模块相关的常量定义 
public class HallConst
{
	public const string CompleteOrderCount = "HallConst_CompleteOrderCount";
	public const string UnlockFarmLandCount = "HallConst_UnlockFarmLandCount";

    public enum GuideStep
    {
        ClickIdlePlant = 1, // 1.点击空闲农田，引导玩家选择种子收获
        SetFirstPlantGrowing = 2, // 2.引导选择苹果种子
        UseBoosterToSpeedUp = 3, // 3.引导玩家使用催化剂加速种子生长
        HarvestFirstPlant = 4, // 4.引导玩家收获种子
        ClickOrderFormBtn = 5, // 5.引导玩家打开订单界面
        ClickOrderFormPanelEveryWhere = 6, // 6.引导点击订单界面任意位置关闭订单界面(关闭后引导可以打开结束点击新手引导)
        /// <summary>
        /// Completion is 100, not 7, so the numbering jumps from 6 straight to it.
        /// </summary>
        GuideComplete = 100, // 新手引导完成
    }
}
