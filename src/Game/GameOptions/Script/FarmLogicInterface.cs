/*
 * Declares shared Farm enums for login mode, order-record state, panel identifiers and pre-login
 * progress.
 */
#pragma warning disable 1591

#region shortcuts


namespace Farm
{
    /// <summary>
    /// GUESS_AND_WECHAT is a separate member, not a flags combination of the other two.
    /// </summary>
    public enum LoginMode
    {
        GUESS,
        WECHAT,
        GUESS_AND_WECHAT
    }

    public enum OrderRecordState
    {
        Idle,
        Completed
    }
    /// <summary>
    /// Values are implicit in declaration order, from Hall at 0 to GuidePanel at 44, so inserting a
    /// key renumbers every later one.
    /// </summary>
    public enum PanelKeys
    {
        Hall,
        CoinAdd,
        Mission,
        MissionResult,
        Band,
        HexagonGame,
        HexagonGameOver,
        Shop,
        Wheel,
        LevelUp,
        RestartGame,
        GameAccess,
        Setting,
        Debug,
        DemoAds,
        FullLevelUI,
        GamePanel,
        LinkShop,
        LinkWheel,
        MainGame,
        SelectMissionPanel,
        GameStart,
        LinkGameFail,
        LinkGameSuccess,
        HowToPlay,
        LinkGamePause,
        LoginPanel,
        CalenderPanel,
        ChestInfoPanel,
        DailyQuestPanel,
        FertilizerPanel,
        GlobalSpeedUpInfoPanel,
        GovernInfoPanel,
        GrowingSpeedUPInfoPanel,
        OrderFormInfoPanel,
        PlantPlantInfoPanel,
        TransportCarInfoPanel,
        WarehouseInfoPanel,
        TradeRecordPanel,
        LotteryPanel,
        StealPanel,
        PetPanel,
        UserPanel,
        HallBtnPanel,
        GuidePanel
    }

    /// <summary>
    /// States run Idle, GameStarted, RemoteGameOptionsResponse, with implicit values 0 to 2.
    /// </summary>
    public enum PreLoginState
    {
        Idle,
        GameStarted,
        RemoteGameOptionsResponse,
    }
}
#endregion shortcuts
#pragma warning restore 1591
