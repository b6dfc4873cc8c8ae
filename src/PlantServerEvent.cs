/// <summary>
/// Holds string keys for plant server results: planting, unlocking, single and global growth
/// speed-up, and harvest. Four keys end in an underscore; GlobalPlantGrowingSpeedUp does not.
/// </summary>
public class PlantServerEvent{
    //请求植物种植
    public const string PlantPlantRequestComplete = "PlantServerEvent_PlantPlantRequestComplete_";
    //解锁植物地块
    public const string UnlockPlantRequestComplete = "PlantServerEvent_UnlockPlantRequestComplete_";
    //单个地块生长加速
    public const string SingelPlantGrowingSpeedUpComplete = "PlantServerEvent_SingelPlantGrowingSpeedUpComplete_";
    //全局地块加速
    public const string GlobalPlantGrowingSpeedUp = "PlantServerEvent_GlobalPlantGrowingSpeedUp";
    //地块收获
    public const string HarvestPlantRequestComplete = "PlantServerEvent_HarvestPlantRequestComplete_";
}
