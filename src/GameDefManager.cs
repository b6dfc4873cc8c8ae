/*
 * Loads a JSON metadata text asset from Resources and parses it twice with LitJson, once as a raw
 * tree and once into typed lists, then attaches each raw element to its typed item. Prop and NPC
 * definitions are copied out of those attached elements. Game options are rebuilt by merging local
 * option pairs with remote ones and writing the merged strings, through reflection, into the
 * TFGameOption fields tagged with GameOptionAttr. The constructor publishes the instance as the
 * shared one, and Initialize must run before the lookups, since they iterate _propDefs and
 * _npcDefs. UpdateRemoteProperties later refreshes the options, derives redGiftState and loginMode
 * per platform, then dispatches SystemRemoteGameOptionsUpdated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using LitJson;
using Zalrevik;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using UnityEngine;

/// <summary>
/// 游戏内部定义管理
/// </summary>
public class GameDefManager
{
    /// <summary>
    /// Used only to announce remote option updates.
    /// </summary>
    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher dispatcher { get; set; }

    /// <summary>
    /// Set by the constructor, so the most recently constructed manager is the one Instance
    /// returns.
    /// </summary>
    static GameDefManager _sharedInstance;

    /// <summary>
    /// Resources path without a file extension, which Resources.Load expects.
    /// </summary>
    private string _resourceLocation = "Config/metadata";

    /// <summary>
    /// Kept so GetStringItems can serve the typed string entries after parsing.
    /// </summary>
    private RawDefMetadataLib _rawDefMetadataLib;
    /// <summary>
    /// Merged result of the last refresh, kept for the debug dump.
    /// </summary>
    private IDictionary<string, string> _gameOptionPairs;
    /// <summary>
    /// Option id to value text, taken from the metadata options list.
    /// </summary>
    private IDictionary<string, string> _localProperties;
    /// <summary>
    /// Server-supplied pairs, replaced as a whole on each UpdateRemoteProperties call.
    /// </summary>
    private IDictionary<string, string> _remoteProperties;

    /// <summary>
    /// Created once in InitializeGameOption and then only mutated in place, so references handed
    /// out by gameOptions stay current.
    /// </summary>
    private TFGameOption _gameOptions;

    private IList<PropDef> _propDefs;
    private IList<NpcDef> _npcDefs;

    public GameDefManager()
    {
        _sharedInstance = this;
    }

    /// <summary>
    /// 获取共享实例（静态属性）
    /// <para />
    /// E.g. - GameDefManager.Instance
    /// </summary>
    public static GameDefManager Instance
    {
        get
        {
            // An uninitialized access logs an error but still returns null, so callers must handle
            // null themselves.
            if (_sharedInstance == null)
            {
                Debug.LogError("GameDefManager尚未初始化");
            }
            return _sharedInstance;
        }
        // Discards any value; only the constructor assigns _sharedInstance.
        private set { }
    }

    public void Initialize()
    {
        var targetTextAsset = Resources.Load(this._resourceLocation) as TextAsset;
        // When the asset is missing, nothing below runs and definitions, options and the raw
        // library all stay null.
        if (targetTextAsset != null)
        {
            var text = targetTextAsset.ToString();
            // Parsing also attaches each item's raw JSON, which the prop and NPC builders below
            // copy from.
            var rawDefMetadataLib = this.parseRawMetadataLib(text);
            _rawDefMetadataLib = rawDefMetadataLib;

            this.InitializeGameOption(rawDefMetadataLib.options);
            this.InitializePropDefs(rawDefMetadataLib.props);
            this.InitializeNpcDefs(rawDefMetadataLib.npcs);
        }

        this.dump();
    }

    private void InitializePropDefs(List<RawDefBased> srcItems)
    {
        // Raw props are typed only as RawDefBased, so every PropDef field comes from the attached
        // JSON element rather than from typed properties.
        var propDefs = CollectionUtils.Collect(srcItems,
            new TransformerFunc<RawDefBased, PropDef>(delegate(RawDefBased srcItem)
            {
                PropDef def = new PropDef();
                LitJsonUtils.CopyProperties(srcItem.__SourceData__, def, true);
                return def;
            }));
        _propDefs = propDefs;
    }

    private void InitializeNpcDefs(List<RawDefNpc> srcItems)
    {
        // Same pattern as props, so NpcDef picks up JSON fields that RawDefNpc does not declare.
        var npcDefs = CollectionUtils.Collect(srcItems,
            new TransformerFunc<RawDefNpc, NpcDef>(delegate(RawDefNpc srcItem)
            {
                NpcDef def = new NpcDef();
                LitJsonUtils.CopyProperties(srcItem.__SourceData__, def, true);
                return def;
            }));
        _npcDefs = npcDefs;
    }

    public IEnumerable<RawDefStrings> GetStringItems()
    {
        // Returns null before Initialize, or when the asset was not found.
        if (_rawDefMetadataLib != null)
        {
            return _rawDefMetadataLib.strings;
        }
        else
        {
            return null;
        }
    }

    public PropDef GetPropDefById(int id)
    {
        // Linear scan that returns the first def with a matching id, or null when none matches.
        foreach (var propDef in _propDefs)
        {
            if (propDef.id == id)
            {
                return propDef;
            }
        }
        return null;
    }

    public PropDef GetRandomRewardPropDef()
    {
        // Candidates are the props whose type equals 4.
        List<PropDef> rewardPropList = _propDefs.ToList().FindAll(p => p.type == 4);
        if (rewardPropList != null && rewardPropList.Count > 0)
        {
            // The integer overload of Random.Range excludes its upper bound, so with 3 candidates
            // the index is 0, 1 or 2.
            var index = UnityEngine.Random.Range(0, rewardPropList.Count);
            return rewardPropList[index];
        }
        // With no candidates the caller gets a fresh, empty PropDef instead of null.
        return new PropDef();
    }

    public int GetAllNpcCount()
    {
        // Null-safe, so this can be called before Initialize.
        if (_npcDefs == null)
        {
            return 0;
        }
        return _npcDefs.Count;
    }

    public NpcDef GetNpcDefById(int id)
    {
        // Returns the first NPC with a matching id, or null when none matches.
        foreach (var n in _npcDefs)
        {
            if (n.id == id)
            {
                return n;
            }
        }
        return null;
    }

    //========================================//
    //=========== game options ================//
    //========================================//

    /// <summary>
    /// 获取游戏配置对象
    /// </summary>
    public TFGameOption gameOptions
    {
        get
        {
            // The same instance is returned across refreshes, since RefreshGameOptions updates its
            // fields rather than replacing it.
            return _gameOptions;
        }
    }

    /// <summary>
    /// 初始化游戏配置项。
    /// </summary>
    /// <param name="rawOptions"></param>
    private void InitializeGameOption(List<RawDefOption> rawOptions)
    {
        IDictionary<string, string> localOptionPairs = new Dictionary<string, string>();
        foreach (var optionPair in rawOptions)
        {
            // Ids become string keys to match the attribute ids read in UpdateGameOptionValues; a
            // repeated id keeps the later value. For example, id 2002 with value 600 is stored as
            // "2002" → "600".
            localOptionPairs[optionPair.id.ToString()] = Convert.ToString(optionPair.value);
        }

        _localProperties = localOptionPairs;
        // Starts empty, so the first refresh uses only the metadata values.
        _remoteProperties = new Dictionary<string, string>();
        // Fields keep their initializer defaults for any option id absent from the pairs.
        _gameOptions = new TFGameOption();

        this.RefreshGameOptions();

        // This runs after the refresh, so it replaces any metadata value for option 4001: 1 on
        // Android and 0 on every other platform.
        int state = 0;
        if (Application.platform == RuntimePlatform.Android)
        {
            state = 1;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            state = 0;
        }
        _gameOptions.redGiftState = state;
    }

    public void UpdateRemoteProperties(IDictionary<string, string> properties)
    {
        // The new pairs replace all earlier remote pairs instead of adding to them.
        Debug.Log("[Metadata] UpdateRemoteProperties. " + ObjectUtils.NullSafeToString(properties));
        _remoteProperties = properties;
        // Refresh first, then apply the platform rules, then dispatch, so listeners see the final
        // values.
        this.RefreshGameOptions();
        this.AfterRemoteGameOptions();
        this.dispatcher.Dispatch(FarmEventType.SystemRemoteGameOptionsUpdated);
    }

    private void AfterRemoteGameOptions()
    {
        // Android always ends with redGiftState 1, whatever option 4001 says. Other platforms keep
        // the merged value.
        if (Application.platform == RuntimePlatform.Android)
        {
            _gameOptions.redGiftState = 1;
        }

        // loginMode has no GameOptionAttr, so it is set only here and holds its default until the
        // first remote update. For example, on iPhone a 4001 value of "1" gives WECHAT, while "0"
        // gives GUESS.
        if (_gameOptions.redGiftState == 1)
        {
            _gameOptions.loginMode = LoginMode.WECHAT;

            // The editor override applies only inside the redGiftState 1 branch.
            if (Application.platform == RuntimePlatform.WindowsEditor ||
                Application.platform == RuntimePlatform.OSXEditor)
            {
                _gameOptions.loginMode = LoginMode.GUESS_AND_WECHAT;
            }
        }
        else
        {
            _gameOptions.loginMode = LoginMode.GUESS;
        }
    }

    //========================================//
    //==========  metadata parse =============//
    //========================================//

    private RawDefMetadataLib parseRawMetadataLib(string text)
    {
        // The untyped tree keeps every field, while the typed parse yields the lists; both are
        // needed for attaching source data.
        var rootJsonData = JsonMapper.ToObject(text);
        var rootRawDef = JsonMapper.ToObject<RawDefMetadataLib>(text);
        rootRawDef.__SourceData__ = rootJsonData;

        // Only options, props and npcs receive raw elements; the strings list does not.
        this.appendSourceData(rootJsonData["options"], rootRawDef.options);
        this.appendSourceData(rootJsonData["props"], rootRawDef.props);
        this.appendSourceData(rootJsonData["npcs"], rootRawDef.npcs);

        return rootRawDef;
    }

    private void appendSourceData<T>(JsonData jsonItems, IList<T> items) where T : RawDefBased
    {
        // Nothing is done when both sides are absent.
        if (jsonItems == null && items == null)
        {
            return;
        }
        // On a length mismatch no item gets source data, because pairing is strictly by index.
        if (jsonItems != null && jsonItems.Count != items.Count)
        {
            return;
        }
        for (int i = 0; i < jsonItems.Count; i++)
        {
            // Assumes the typed list keeps the JSON array order, so element i belongs to item i.
            items[i].__SourceData__ = jsonItems[i];
        }
    }

    private void RefreshGameOptions()
    {
        // Builds a new dictionary each time, so _localProperties and _remoteProperties are never
        // modified by the merge.
        IDictionary<string, string> properties = new Dictionary<string, string>();
        properties.AddAll(_localProperties);
        properties.AddAll(_remoteProperties);
        _gameOptionPairs = properties;

        // Updates the existing option object in place.
        this.UpdateGameOptionValues(_gameOptions, properties);

        Debug.Log("[Metadata] GameOptionPairs Update: \n " + ObjectUtils.NullSafeToString(properties));
        Debug.Log("[Metadata] " + string.Format("GameOption Update: \n {0}", _gameOptions));
    }

    private void UpdateGameOptionValues(TFGameOption gameOptionsObj, IDictionary<string, string> properties)
    {
        if (gameOptionsObj == null)
        {
            return;
        }
        // GetFields with no flags returns only public fields, and fields without the attribute,
        // such as loginMode, are skipped.
        foreach (FieldInfo field in typeof(TFGameOption).GetFields())
        {
            var attrs = field.GetCustomAttributes(typeof(GameOptionAttr), false);
            if (attrs.Length == 0) continue;
            // The lookup key is the attribute id as text; for example, SingleSpeedUpTime with id
            // 2002 reads the key "2002".
            string optionIdStr = ((GameOptionAttr)attrs[0]).Id.ToString();
            object originValue = field.GetValue(gameOptionsObj);

            // A field whose key is missing keeps its current value, so a key dropped from a later
            // remote update leaves the earlier remote value unless a local pair supplies one.
            if (properties.ContainsKey(optionIdStr))
            {
                // Converts the value text to the field's declared type, such as int for every
                // tagged field shown.
                object newValue = ConvertUtils.ConvertTo(properties[optionIdStr], field.FieldType);
                // Assigns only when the converted value differs from the current one.
                if (!ObjectUtils.NullSafeEquals(originValue, newValue))
                {
                    field.SetValue(gameOptionsObj, newValue);
                }
            }
        }
    }

    private void dump()
    {
        // The dump is built only in debug builds.
        if (!Debug.isDebugBuild)
        {
            return;
        }
        var sb = new StringBuilder();
        sb.Append("[Metadata] Dump \n");
        sb.Append("#################  GameOptions Value ################# \n");
        sb.Append(_gameOptionPairs.ToString("\n"));
        sb.Append("\n\n");
        sb.Append("#################  GameOptions Obj ################# \n");
        sb.Append(_gameOptions.ToStringReflection());
        sb.Append("\n\n");
        sb.Append("#################  PropDef ################# \n");
        sb.Append(_propDefs.ToString(","));
        sb.Append("\n\n");

        Debug.Log(sb);
    }
}
