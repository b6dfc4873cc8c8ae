/*
 * Application-level model that owns the single Player. The player is loaded lazily from JSON in
 * PlayerPrefs and written back after changes. The Update methods are called from
 * PlayerMessageHandler: they change the in-memory player and dispatch PlayerInfoUpdated and/or
 * loading-progress events on the context dispatcher. Music and steal methods read _player
 * directly, so the player property must have been read once before they run. It also keeps an
 * in-memory counter that spaces out interstitial ads.
 */
using LitJson;
using System;
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;

// Model，用来保存应用级的数据
public class PlayerManager
{
    private const string PlayerDataKey = "PlayerDataKey";
    public const string AudioLocalCache = "AudioLocalCache";
    private Player _player;
    [Inject]
    public TFGameOption gameOptions { get; set; }

    #region 积分获取提示弹窗概率成功次数
    /// <summary>
    /// Counts checks since the last shown interstitial. It is reset to 0 when the threshold is met
    /// and is not saved.
    /// </summary>
    int spriteInterAdDotCount = 0;
    #endregion
    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher contextDispatcher { get; set; }

    [Inject]
    public GameDefManager gameDefManager { get; set; }


    /// <summary>
    /// First access triggers LoadPlayer; later reads return the same instance.
    /// </summary>
    public Player player {
        get { return getPlayer(); }
    }

    private Player getPlayer() {
        if (_player == null) {
            _player = LoadPlayer();
        }
        return _player;
    }

    private Player LoadPlayer() {
        // Reached only from getPlayer while _player is null, so loading always starts from a new
        // default player.
        if (_player == null) {
            _player = CreateNewPlayerData();
        }
        string rawData = PlayerPrefs.GetString(PlayerDataKey);
        Player player = null;
        // An empty, whitespace or unparseable entry leaves the default player in place; a parse
        // failure is only logged.
        if (!string.IsNullOrWhiteSpace(rawData)) {
            try {
                player = JsonMapper.ToObject<Player>(rawData);
            } catch (Exception e) {
                Debug.LogWarningFormat("Load player data error {0}", e.Message);
            }
        }
        Debug.LogFormat("[Player] Load \nrawData: {0} \ndecodeData: {1}", rawData, player);
        if (player != null) {
            _player = player;
        }
        // Saving right after loading writes back either the decoded data or the default, so an
        // entry exists from then on.
        SavePlayer(_player);
        return _player;
    }

    public void SavePlayer() {
        // Going through the player property loads the player first if needed.
        SavePlayer(player);

    }
    private Player CreateNewPlayerData() {
        Player defaultPlayer = new Player();
        Debug.LogFormat("[Player] CreateNewPlayerData {0}", defaultPlayer);
        return defaultPlayer;
    }

    /// <summary>
    /// 把当前Player数据序列化为JSON存储
    /// </summary>
    /// <param name="mPlayer"></param>
    public void SavePlayer(Player mPlayer) {
        // Writes the cached player as JSON under PlayerDataKey, replacing the previous entry.
        string encodedData = JsonMapper.ToJson(_player);
        Debug.LogFormat("[Player] Save encodedData: {0}", encodedData);
        PlayerPrefs.SetString(PlayerDataKey, encodedData);
    }

    /// <summary>
    /// 从服务端的数据更新player
    /// </summary>
    /// <param name="sourcePlayer"></param>
    public void UpdateFromMsg(PsUserInfo sourcePlayer) {
        Player player = this.player;
        // Only these six fields come from the server; counters, steal and music state keep their
        // cached values. Nothing is saved here.
        player.id = sourcePlayer.id;
        player.coin = sourcePlayer.coin;
        player.energy = sourcePlayer.energy;
        player.imageUrl = sourcePlayer.imageUrl;
        player.GuideStep = sourcePlayer.noviceStep;
        player.nickname = sourcePlayer.nickname;
        contextDispatcher.Dispatch(FarmEventType.PlayerInfoUpdated, this.player);

        // PlayerInfoUpdated goes out before the loading step is marked GetUserInfoComplete.
        contextDispatcher.Dispatch(FarmEventType.HallUpdateLoadingProgress, TinyFarmLoadProgress.ProgressEnum.GetUserInfoComplete);
    }

    //在原有的数据上更新
    public void UpdateProperties(ScUserNotifyPropertyUpdated resp) {
        int count = 0;
        // Only Coin and Energy entries are applied, and a later entry for the same prop overwrites
        // an earlier one. PlayerInfoUpdated is dispatched even when nothing matched.
        foreach (var item in resp.properties) {
            if (item.propDefId == PropId.Coin) {
                player.coin = item.value;
                count++;
            } else if (item.propDefId == PropId.Energy) {
                player.energy = item.value;
                count++;
            }
        }
        contextDispatcher.Dispatch(FarmEventType.PlayerInfoUpdated, this.player);
    }

    public void UpdateSpeedUpTimes(int remainingSingleTimes, int remainingAllTimes) {
        player.singleEnergyRemain = remainingSingleTimes;
        player.globalEnergyRemain = remainingAllTimes;
        contextDispatcher.Dispatch(FarmEventType.PlayerInfoUpdated, this.player);

        contextDispatcher.Dispatch(FarmEventType.HallUpdateLoadingProgress, TinyFarmLoadProgress.ProgressEnum.GetSpeedUpComplete);
    }

    public void UpdateCarBoxTimes(int carCount, int boxCount) {
        player.carRemainCount = carCount;
        player.chestRemainCount = boxCount;
        Debug.LogWarning(string.Format("当前宝箱剩余次数--{0}===当前物资车剩余次数--{1}", player.chestRemainCount, player.carRemainCount));
        // Unlike the other updates, this dispatches no PlayerInfoUpdated, only the
        // GetCarBoxInfoComplete progress step.
        contextDispatcher.Dispatch(FarmEventType.HallUpdateLoadingProgress, TinyFarmLoadProgress.ProgressEnum.GetCarBoxInfoComplete);

    }

    public bool GetMusicState() {
        // Before the player is loaded this returns false, although a new Player defaults to music
        // on.
        if (_player==null) {
            return false;
        }
        return _player.musicState;
    }

    public void SetMusicState(bool state) {//设置本地音乐状态
        _player.musicState = state;
        SavePlayer();
    }

    #region ==========偷菜相关==========
    public void CheckStealState(int orderCount,int landCount)
    {
        // Once stealing is on it stays on here; only SetStealState can turn it off.
        if (GetStealState())
        {
            return;
        }
        Debug.LogWarning("检测偷菜功能是否可启用");
        Debug.LogWarning("当前已解锁的地块数量为--" + landCount);
        Debug.LogWarning("当前已完成的订单数量为--"+orderCount);
        // Both thresholds must be met. For example, requiring 5 orders and 3 lands, 6 orders with
        // 2 lands keeps stealing off.
        if (orderCount>=gameDefManager.gameOptions.UnlockStealRequireOrderCount&& landCount>= gameDefManager.gameOptions.UnlockStealRequireLandCount)
        {
            Debug.LogWarning("已成功开启偷菜界面");
            _player.stealState = true;
            SavePlayer();
        }

    }

    public void SetStealState(int stealState)
    {
        // StealIsOn is announced only when going from off to on. Any value other than 1 turns
        // stealing off, and the state is saved on every call.
        if (!_player.stealState&&stealState==1)
        {
            contextDispatcher.Dispatch(FarmEventType.StealIsOn);
        }
        _player.stealState = stealState == 1;
        SavePlayer();
    }

    public bool GetStealState()
    {
        return _player.stealState;
    }
    #endregion
    #region =========插屏广告相关=========
    /// <summary>
    /// 获取当前积分获取提示弹窗广告状态
    /// </summary>
    /// <returns></returns>
    public bool GetSpriteInterAdState()
    {
        // A threshold of 0 or below disables the ad. A threshold N returns true on every Nth
        // check; with N = 3, checks 1 and 2 return false and check 3 returns true and resets the
        // counter.
        if (gameDefManager.gameOptions.SpriteInterstitialADState<=0)
        {
            return false;
        }
        spriteInterAdDotCount++;
        Debug.LogWarning($"当前图片插屏计数次数为{spriteInterAdDotCount}，需要的次数为{gameDefManager.gameOptions.SpriteInterstitialADState}");
        if (spriteInterAdDotCount>= gameDefManager.gameOptions.SpriteInterstitialADState)
        {
            spriteInterAdDotCount = 0;
            Debug.LogWarning("启用图片插屏广告");
            return true;
        }
        return false;
    }
    #endregion
}
