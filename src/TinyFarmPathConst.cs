/// <summary>
/// Asset path strings for the TinyFarm panels, sprites and prefabs, all rooted at the TinyFarm
/// folder.
/// </summary>
public class TinyFarmPathConst
{

    public const string MainPath = "TinyFarm";
    /// <summary>
    /// These folder prefixes are not used to build the paths below; each full path repeats its
    /// folder literally, so editing a prefix leaves the others unchanged.
    /// </summary>
    public const string PanelPath = "TinyFarm/Panel/";
    public const string SpritePath = "TinyFarm/Sprite/";
    public const string PrefabPath = "TinyFarm/Prefab/";

    /// <summary>
    /// Locate assets by the string value, not the constant name, since several differ: UserPanel
    /// points to UserInfoPanel, BtnGroup to TinyFarmBtnGroup, and TradeRecordPanel to
    /// TradeReocrdPanel.
    /// </summary>
    public const string LoginPanel = "TinyFarm/Panel/LoginPanel";
    public const string HallPanel = "TinyFarm/Panel/HallPanel";
    public const string CalenderPanel = "TinyFarm/Panel/CalenderPanel";
    public const string ChestInfoPanel = "TinyFarm/Panel/ChestInfoPanel";
    public const string DailyQuestPanel = "TinyFarm/Panel/DailyQuestPanel";
    public const string FertilizerPanel = "TinyFarm/Panel/FertilizerPanel";
    public const string GlobalSpeedUpInfoPanel = "TinyFarm/Panel/GlobalSpeedUpInfoPanel";
    public const string GovernInfoPanel = "TinyFarm/Panel/GovernInfoPanel";
    public const string GrowingSpeedUPInfoPanel = "TinyFarm/Panel/GrowingSpeedUPInfoPanel";
    public const string OrderFormInfoPanel = "TinyFarm/Panel/OrderFormInfoPanel";
    public const string PlantPlantInfoPanel = "TinyFarm/Panel/PlantPlantInfoPanel";
    public const string TransportCarInfoPanel = "TinyFarm/Panel/TransportCarInfoPanel";
    public const string WarehouseInfoPanel = "TinyFarm/Panel/WarehouseInfoPanel";
    public const string TradeRecordPanel = "TinyFarm/Panel/TradeReocrdPanel";
    public const string LotteryPanel = "TinyFarm/Panel/LotteryPanel";
    public const string StealPanel = "TinyFarm/Panel/StealPanel";
    public const string PetPanel = "TinyFarm/Panel/PetPanel";
    public const string UserPanel = "TinyFarm/Panel/UserInfoPanel";
    public const string BtnGroup = "TinyFarm/Panel/TinyFarmBtnGroup";
    public const string GuidePanel = "TinyFarm/Panel/GuidePanel";

    /// <summary>
    /// Sprite and prefab paths follow the same pattern under their own folders; as const fields,
    /// their values are compiled into every place that reads them.
    /// </summary>
    public const string DogSprite = "TinyFarm/Sprite/small_dog";
    public const string BoosterSprite = "TinyFarm/Sprite/booster";

    // 金币
    public const string CoinPrefab = "TinyFarm/Prefab/CoinPrefab";
    public const string PlantPrefab = "TinyFarm/Prefab/PlantPrefab";
    public const string BuildPrefab = "TinyFarm/Prefab/JianZaoZhong";

}
