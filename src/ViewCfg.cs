/// <summary>
/// Registers each panel key with the view component type to look for and a prefab path loaded from
/// a Resources folder. Registering a key again replaces its earlier definition. With ViewFactory as
/// the registry, nothing is created here: a panel is made only when GetView first asks for its key,
/// by reusing a component of that type already under the context view or by loading and
/// instantiating the prefab at this path. The DemoAds panel loads from Prefabs, and all other
/// panels load from TinyFarm/Panel, so each path must match a prefab's location exactly.
/// </summary>
public class ViewCfg {

    public static void DoConfig(ViewRegistry registry) {
        registry.AddViewDef(PanelKeys.DemoAds, typeof(DemoAdsView), "Prefabs/DemoAdsPanel");
        registry.AddViewDef(PanelKeys.LoginPanel, typeof(LoginView), "TinyFarm/Panel/LoginPanel");
        registry.AddViewDef(PanelKeys.Hall, typeof(TinyFarmHallView), "TinyFarm/Panel/HallPanel");
        registry.AddViewDef(PanelKeys.HallBtnPanel, typeof(TinyFarmBtnView), "TinyFarm/Panel/TinyFarmBtnGroup");
        registry.AddViewDef(PanelKeys.CalenderPanel, typeof(CalenderInfoPanelView), "TinyFarm/Panel/CalenderPanel");
        registry.AddViewDef(PanelKeys.ChestInfoPanel, typeof(ChestInfoPanelView), "TinyFarm/Panel/ChestInfoPanel");
        registry.AddViewDef(PanelKeys.DailyQuestPanel, typeof(DailyQuestInfoPanelView), "TinyFarm/Panel/DailyQuestPanel");
        registry.AddViewDef(PanelKeys.FertilizerPanel, typeof(FertilizerInfoPanelView), "TinyFarm/Panel/FertilizerPanel");
        registry.AddViewDef(PanelKeys.GlobalSpeedUpInfoPanel, typeof(GlobalSpeedUPInfoPanelView), "TinyFarm/Panel/GlobalSpeedUpInfoPanel");
        registry.AddViewDef(PanelKeys.GovernInfoPanel, typeof(GovernInfoPanelView), "TinyFarm/Panel/GovernInfoPanel");
        registry.AddViewDef(PanelKeys.GrowingSpeedUPInfoPanel, typeof(GrowingSpeedUPInfoPanelView), "TinyFarm/Panel/GrowingSpeedUPInfoPanel");
        registry.AddViewDef(PanelKeys.OrderFormInfoPanel, typeof(OrderFormInfoPanelView), "TinyFarm/Panel/OrderFormInfoPanel");
        registry.AddViewDef(PanelKeys.PlantPlantInfoPanel, typeof(PlantPlantInfoPanelView), "TinyFarm/Panel/PlantPlantInfoPanel");
        registry.AddViewDef(PanelKeys.TransportCarInfoPanel, typeof(TransportCarInfoPanelView), "TinyFarm/Panel/TransportCarInfoPanel");
        registry.AddViewDef(PanelKeys.WarehouseInfoPanel, typeof(WarehouseInfoPanelView), "TinyFarm/Panel/WarehouseInfoPanel");
        registry.AddViewDef(PanelKeys.TradeRecordPanel, typeof(OrderFormRecordPanelView), "TinyFarm/Panel/TradeReocrdPanel");
        registry.AddViewDef(PanelKeys.LotteryPanel, typeof(LotteryPanelView), "TinyFarm/Panel/LotteryPanel");
        registry.AddViewDef(PanelKeys.StealPanel, typeof(StealPanelView), "TinyFarm/Panel/StealPanel");
        registry.AddViewDef(PanelKeys.PetPanel, typeof(PetPanelView), "TinyFarm/Panel/PetPanel");
        registry.AddViewDef(PanelKeys.UserPanel, typeof(UserInfoPanelView), "TinyFarm/Panel/UserInfoPanel");
        registry.AddViewDef(PanelKeys.GuidePanel, typeof(GuidePanelView), "TinyFarm/Panel/GuidePanel");
    }
}
