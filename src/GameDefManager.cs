/*
 * Loads the game's static configuration from a JSON text resource once and serves it as typed
 * lookups. The INSTANCE getter builds the manager on first access and runs Initialize. Initialize
 * parses the text into a RawDefMetadataLib and attaches each raw item's own JSON node. It then
 * fills the option object, ball sizes, missions, balls, player levels, skins, shop, turn-table and
 * key-box maps in a fixed order, because missions read the ball sizes and shop items read the
 * skins. After that the getters only read the stored collections, except RandomMissionStartBall,
 * which caches one weighted randomizer per mission.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using LitJson;
using UnityEngine;
using Mmo;
using Random = UnityEngine.Random;

public class GameDefManager
{
    // ReSharper disable MemberCanBePrivate.Global

    private static GameDefManager _sharedInstance;

    /// <summary>
    /// Creates the manager lazily on first access. The instance is stored only after Initialize
    /// returns, so if loading throws, the field stays null and the next access starts again from
    /// scratch.
    /// </summary>
    public static GameDefManager INSTANCE
    {
        get
        {
            if (_sharedInstance == null)
            {
                var instance = new GameDefManager();
                instance.Initialize();
                _sharedInstance = instance;
            }
            return _sharedInstance;
        }
    }

    // 资源位置
    private readonly string _resourceLocation = "Config/metadata";

    /// <summary>
    /// Kept after loading so GetStringItems can hand out the raw string rows, which no other step
    /// converts.
    /// </summary>
    private RawDefMetadataLib _rawDefMetadataLib;

    private IList<MissionDef> _missionDefs;
    private IDictionary<int, string> _gameOptionPairs;
    private GameOptions _gameOptions;
    private IList<BallDef> _ballDefs;
    private int _lowPlayerLevel;
    private int _highPlayerLevel;
    private IDictionary<int, PlayerLevelDef> _playerLevelDefs;
    private IDictionary<int, SkinDef> _skinDefs;
    private IDictionary<int, ShopItemDef> _shopItemDefs;
    /// <summary>
    /// Kept as a list rather than a map because price rows are looked up by the pair of Type and
    /// BuyCount, not by Id.
    /// </summary>
    private IEnumerable<ShopPriceDef> _shopPriceDefs;
    private IDictionary<int, TurnTableDef> _turnTableDefs;
    private IDictionary<int, KeyBoxDef> _keyBoxDefs;
    /// <summary>
    /// Filled lazily by RandomMissionStartBall, one entry per mission id asked for, and never
    /// cleared. Once a mission has an entry, later changes to that mission's StartBalls are not
    /// seen here.
    /// </summary>
    private IDictionary<int, IntWeightGroupRandom<int>> _missionStartBallRandomMap = new Dictionary<int, IntWeightGroupRandom<int>>();
    /// <summary>
    /// Initialize replaces these starting values with the ratios from the metadata, in the order
    /// the rows appear there.
    /// </summary>
    private float[] _ballSizeFactorsAsc = new float[] { .5f, .6f, .7f, .8f, .9f, 1f };

    public GameOptions GameOptions => _gameOptions;

    /// <summary>
    /// Returns the option text as read from the metadata, keyed by option id, including ids that
    /// have no matching field in GameOptions. An unknown id logs a warning and gives null.
    /// </summary>
    public string GetGameOptionString(int optionId)
    {
        if (_gameOptionPairs.ContainsKey(optionId))
        {   return _gameOptionPairs[optionId];   }

        Debug.LogWarning("[Metadata] Not found GameOption:" + optionId);
        return null;
    }

    public int GetGameOptionInt(int optionId)
    {
        return ConvertUtils.ConvertTo<int>(GetGameOptionString(optionId));
    }

    /// <summary>
    /// Levels below the lowest id in the table are clamped up to it, so with a table of 1 to 50,
    /// level 0 returns level 1's definition. A level above the table gets a new definition with
    /// that Id whose LevelUpExp is level 1's, so every level past the table costs the same. That
    /// new definition is not stored.
    /// </summary>
    public PlayerLevelDef GetPlayerLevelDef(int playerLevel)
    {
        if (playerLevel < _lowPlayerLevel)
        {
            playerLevel = _lowPlayerLevel;
        }
        if (_playerLevelDefs.ContainsKey(playerLevel))
        {
            return _playerLevelDefs[playerLevel];
        }

        var deft = new PlayerLevelDef {Id = playerLevel};

        var uNeedExp = (long)Mathf.Pow(2, playerLevel);

        if (uNeedExp < 0)
        {
            uNeedExp = Int64.MaxValue;
        }

        //恒定经验
        uNeedExp = GetPlayerLevelDef(1).LevelUpExp;

        deft.LevelUpExp = uNeedExp;
        return deft;
    }


    /// <summary>
    /// Ids of zero or less throw. An id absent from the metadata logs a warning and returns a fresh
    /// default on each call, with GoalBallId 10 and start balls 1 to 4 at weight 10 each. That
    /// default has LowBallId 0 and no size ratios, so its GetBallSizeRatio returns 1. The default
    /// is not added to the mission list.
    /// </summary>
    public MissionDef GetMissionDef(int missionId)
    {
        if (missionId <= 0)
        {
            throw new ArgumentException("missionId:" + missionId);
        }

        var def = CollectionUtils.Find(_missionDefs, o => o.Id == missionId);
        if (def == null)
        {
            Debug.LogWarning("[Metadata] Not found MissionDef:" + missionId + " use default.");
            //参数
            var missionDef = new MissionDef();
            missionDef.GoalBallId = 10;
            missionDef.Id = missionId;

            var list = new List<MissionStartBall>();
            for (int i = 1; i < 5; i++)
            {
                list.Add(new MissionStartBall(i, 10));
            }
            missionDef.StartBalls = list;
            def = missionDef;
        }

        return def;
    }

    /// <summary>
    /// Returns the stored list itself, not a copy; GetBallDefList does the same for balls.
    /// </summary>
    public IList<MissionDef> GetAllMissionDefList()
    {
        return _missionDefs;
    }

    /// <summary>
    /// On the first call for a mission id, builds a weighted randomizer by adding each start ball
    /// id with its weight. This call and every later one then draw a ball id from that cached
    /// randomizer. Unknown ids go through GetMissionDef, so they use the default start balls, and
    /// ids of zero or less throw.
    /// </summary>
    public int RandomMissionStartBall(int missionId)
    {
        if (!_missionStartBallRandomMap.ContainsKey(missionId))
        {
            var missionDef = GetMissionDef(missionId);
            var random = new IntWeightGroupRandom<int>();
            foreach (var startBall in missionDef.StartBalls)
            {
                random.AddItem(startBall.Weight, startBall.BallId);
            }
            _missionStartBallRandomMap[missionId] = random;
        }
        return _missionStartBallRandomMap[missionId].Next();
    }

    public BallDef GetBallDef(int ballId)
    {
        return CollectionUtils.Find(_ballDefs, o => o.Id == ballId);
    }

    public IList<BallDef> GetBallDefList()
    {
        return _ballDefs;
    }

    #region shop

    /// <summary>
    /// Returns null rather than throwing when the id is unknown; GetShopItemDefById and
    /// GetTurnItemValueById behave the same way.
    /// </summary>
    public SkinDef GetSkinDefById(int id)
    {
        if (_skinDefs.ContainsKey(id))
        {
            return _skinDefs[id];
        }
        return null;
    }

    public ShopItemDef GetShopItemDefById(int id)
    {
        if (_shopItemDefs.ContainsKey(id))
        {
            return _shopItemDefs[id];
        }
        return null;
    }

    /// <summary>
    /// Matches on Type and BuyCount together; Id plays no part in this lookup.
    /// </summary>
    public ShopPriceDef GetShopPriceDefByTypeAndBuy(int type, int buyCount)
    {
        return CollectionUtils.Find(_shopPriceDefs, def => def.Type == type && def.BuyCount == buyCount);
    }

    #endregion shop

    #region 转盘转动价格

    public TurnTableDef GetTurnItemValueById(int id)
    {
        if (_turnTableDefs.ContainsKey(id))
        {
            return _turnTableDefs[id];
        }
        return null;
    }

    #endregion 转盘转动价格

    public IEnumerable<ShopItemDef> GetShopItemDefs()
    {
        return _shopItemDefs.Values;
    }

    public IEnumerable<KeyBoxDef> GetKeyBoxDefs()
    {
        return _keyBoxDefs.Values;
    }

    public IEnumerable<RawDefStrings> GetStringItems()
    {
        return _rawDefMetadataLib.strings;
    }

    /// <summary>
    /// Must run before any getter, which the INSTANCE getter ensures. The steps depend on order:
    /// ball sizes must load before missions, because each MissionDef captures the size array when
    /// it is created. Skins must load before the shop, because shop items look up their SkinDef by
    /// id.
    /// </summary>
    public void Initialize()
    {
        // The path has no extension, as Resources.Load expects. A missing or non-text asset makes
        // the as-cast yield null, and ToString then throws.
        string text = (Resources.Load(_resourceLocation) as TextAsset).ToString();
        RawDefMetadataLib rawLib = parseRawMetadataLib(text);
        // Missions are read from this generic JSON tree because their numbered start-ball fields
        // are not declared on the typed mission class.
        var srcJson = JsonMapper.ToObject(text);

        _rawDefMetadataLib = rawLib;

        InitializeGameOption(rawLib.options);

        InitializeBallSizes(rawLib.ballSizes);

        InitializeMission(srcJson["missions"]);

        InitializeBalls(rawLib.balls);

        InitializePlayerLevels(rawLib.playerLevels);

        InitializeSkins(rawLib.skins);

        InitializeShop(rawLib);

        // 初始化转盘金币数量
        InitializeTurnTable(rawLib.turnTable);

        // 从配置表初始化宝箱刷新时间
        InitializeKeyBox(rawLib.rewardBox);

        dump();
    }

    // 转盘转动价格数量
    private void InitializeTurnTable(List<RawDefBased> rawItems)
    {
        // Each row is built by copying fields from its attached JSON node onto a new TurnTableDef.
        var turnTableDefs = CollectionUtils.Collect(rawItems, (RawDefBased srcItem) =>
        {
            var model = new TurnTableDef();
            LitJsonUtils.CopyProperties(srcItem.__SourceData__, model, true);
            return model;
        });

        // Keeps entries sorted by Id; a duplicate Id makes Add throw and aborts Initialize.
        SortedDictionary<int, TurnTableDef> tempMap = new SortedDictionary<int, TurnTableDef>();
        foreach (TurnTableDef def in turnTableDefs)
        {
            tempMap.Add(def.Id, def);
        }
        _turnTableDefs = tempMap;
    }

    // 初始化商城商品、价格
    private void InitializeShop(RawDefMetadataLib rawLib)
    {
        // 商品
        IList<ShopItemDef> itemDefs = CollectionUtils.Collect(rawLib.shopItems, (RawDefBased srcItem) =>
        {
            var model = new ShopItemDef();
            LitJsonUtils.CopyProperties(srcItem.__SourceData__, model, true);
            return model;
        });

        // 关联皮肤定义
        foreach (ShopItemDef def in itemDefs)
        {
            // A SkinId with no matching skin leaves SkinDef null.
            def.SkinDef = GetSkinDefById(def.SkinId);
        }

        // AsMap throws on duplicate Ids, as the other maps do.
        _shopItemDefs = AsMap(itemDefs);

        // 价格
        IList<ShopPriceDef> priceDefs = CollectionUtils.Collect(rawLib.shopPrices, (RawDefBased srcItem) =>
        {
            var model = new ShopPriceDef();
            LitJsonUtils.CopyProperties(srcItem.__SourceData__, model, true);
            return model;
        });
        _shopPriceDefs = priceDefs;
    }

    // 初始化皮肤
    private void InitializeSkins(List<RawDefBased> rawItems)
    {
        var skinDefs = CollectionUtils.Collect(rawItems, (RawDefBased srcItem) =>
        {
            var model = new SkinDef();
            LitJsonUtils.CopyProperties(srcItem.__SourceData__, model, true);
            return model;
        });
        _skinDefs = AsMap(skinDefs);
    }

    // 初始化宝箱
    private void InitializeKeyBox(List<RawDefBased> rewardBoxItems)
    {
        var keyBoxDefs = CollectionUtils.Collect(rewardBoxItems, (RawDefBased srcItem) =>
        {
            var model = new KeyBoxDef();
            LitJsonUtils.CopyProperties(srcItem.__SourceData__, model, true);
            return model;
        });

        SortedDictionary<int, KeyBoxDef> tempMap = new SortedDictionary<int, KeyBoxDef>();

        foreach (KeyBoxDef def in keyBoxDefs)
        {
            tempMap.Add(def.Id, def);
        }

        _keyBoxDefs = tempMap;
    }

    // 初始化玩家等级
    private void InitializePlayerLevels(List<RawDefBased> rawItems)
    {
        var levelDefs = CollectionUtils.Collect(rawItems, (RawDefBased srcItem) =>
        {
            var model = new PlayerLevelDef();
            LitJsonUtils.CopyProperties(srcItem.__SourceData__, model, true);
            return model;
        });

        SortedDictionary<int, PlayerLevelDef> tempMap = new SortedDictionary<int, PlayerLevelDef>();
        foreach (PlayerLevelDef def in levelDefs)
        {
            tempMap.Add(def.Id, def);
        }
        _playerLevelDefs = tempMap;
        if (_playerLevelDefs.Count > 0)
        {
            // SortedDictionary keeps keys ascending, so the first and last keys are the lowest and
            // highest level ids. With an empty table both stay 0.
            _lowPlayerLevel = tempMap.First().Key;
            _highPlayerLevel = tempMap.Last().Key;

        }
    }

    private void InitializeBallSizes(List<RawDefBallSize> rawItems)
    {
        // OrderedDictionary keeps insertion order, so the ratios follow the order of the rows in
        // the file rather than being sorted by id. A repeated id makes Add throw.
        var srcSizes = new OrderedDictionary();
        foreach (RawDefBallSize rawItem in rawItems)
        {
            srcSizes.Add(rawItem.id, rawItem.sizeRatio);
        }

        // The result is cast to float[], the type that every MissionDef reads its ratios from.
        _ballSizeFactorsAsc = (float[])CollectionUtils.ToArray(srcSizes.Values, typeof(float));
    }

    private void InitializeGameOption(List<RawDefOption> rawOptions)
    {
        // -- parse value pairs
        IDictionary<int, string> pairs = new Dictionary<int, string>();
        foreach (var rawOption in rawOptions)
        {
            // A later row with the same id overwrites an earlier one. Values are stored as text so
            // each field can later convert them to its own type.
            pairs[rawOption.id] = Convert.ToString(rawOption.value);
        }

        // -- fill class object
        GameOptions obj = new GameOptions();
        // Only public fields carrying GameOptionAttr are filled, and each takes its option id from
        // the first such attribute.
        var objFields = typeof(GameOptions).GetFields();
        foreach (var objField in objFields)
        {
            var attrs = objField.GetCustomAttributes(typeof(GameOptionAttr), false);
            if (attrs.Length == 0)
            {
                continue;
            }

            var optionId = ((GameOptionAttr)attrs[0]).Id;
            // The field's initializer value is the default that is kept when the metadata has no
            // row for that id.
            var codeValue = objField.GetValue(obj);

            if (pairs.ContainsKey(optionId))
            {
                var convertedValue = ConvertUtils.ConvertTo(pairs[optionId], objField.FieldType);
                // The field is set only when the converted value differs from the initializer
                // value. Example: option 1102 with text 31 leaves BallMaxBall as it is, while 40
                // replaces it.
                if (!ObjectUtils.NullSafeEquals(codeValue, convertedValue))
                {
                    objField.SetValue(obj, convertedValue);
                }
            }
            else
            {
                Debug.Log(String.Format("[Metadata] GameOption not exists metadata id = {0}, codeValue = {1}.", optionId, codeValue));
            }
        }

        _gameOptionPairs = pairs;
        _gameOptions = obj;
    }

    private void InitializeMission(JsonData srcMissions)
    {
        // Each mission gets its start balls from the numbered pairs ball_1_id/ball_1_weight
        // through ball_19_id/ball_19_weight.
        _missionDefs = CollectionUtils.Collect(srcMissions, (JsonData srcItem) =>
        {
            MissionDef missionDef = new MissionDef();

            var ballDefs = new List<MissionStartBall>();
            for (int i = 1; i < 20; i++)
            {
                var field_id = "ball_" + i + "_id";
                var field_weight = "ball_" + i + "_weight";
                // Presence is tested by searching the item's JSON text for each field name, so a
                // pair is skipped unless both names occur.
                var jsonString = srcItem.ToJson();
                // 检查字段是否存在
                if (!jsonString.Contains(field_id) || !jsonString.Contains(field_weight))
                {
                    continue;
                }
                var startBallId = LitJsonUtils.ToInt32(srcItem[field_id]);
                var startBallWeight = LitJsonUtils.ToInt32(srcItem[field_weight]);

                // A pair with a zero or negative id or weight is dropped; for example, ball_3_id 5
                // with ball_3_weight 0 adds nothing.
                if (startBallId <= 0 || startBallWeight <= 0)
                {
                    continue;
                }

                ballDefs.Add(new MissionStartBall(startBallId, startBallWeight));
            }
            missionDef.StartBalls = ballDefs;

            missionDef.Id = LitJsonUtils.ToInt32(srcItem["id"]);
            missionDef.GoalBallId = LitJsonUtils.ToInt32(srcItem["goalBallId"]);
            missionDef.LowBallId = LitJsonUtils.ToInt32(srcItem["lowBallId"]);
            // Every mission receives this same array object, so writing into one mission's ratio
            // array changes the ratios for all of them.
            missionDef.SizeRatiosAsc = _ballSizeFactorsAsc;
            return missionDef;
        });
    }

    private void InitializeBalls(List<RawDefBall> srcBalls)
    {
        TransformerFunc<RawDefBall, BallDef> transFormFunc = (srcItem) =>
        {
            var model = new BallDef();
            // Balls are copied from the typed raw objects, because parseRawMetadataLib attaches no
            // JSON nodes to balls.
            BeanUtils.CopyProperties(srcItem, model, true);
            return model;
        };

        _ballDefs = CollectionUtils.Collect(srcBalls, transFormFunc);
    }

    private RawDefMetadataLib parseRawMetadataLib(string text)
    {
        // The text is parsed twice: once into a generic tree and once mapped onto the typed
        // library.
        var srcJson = JsonMapper.ToObject(text);

        // map fields to lib object
        var libObj = JsonMapper.ToObject<RawDefMetadataLib>(text);
        // Each listed section then gets, item by item, its own JSON node, which later steps copy
        // fields from instead of using the typed values. Balls, ball sizes and strings get no
        // nodes.
        libObj.__SourceData__ = srcJson;

        // use of JsonMapper ToObject cannot return null value in array structure: for example [1, null, 3] is parsed to [1, 0, 3]
        appendSourceData(srcJson["options"], libObj.options);
        appendSourceData(srcJson["missions"], libObj.missions);
        appendSourceData(srcJson["playerLevels"], libObj.playerLevels);
        appendSourceData(srcJson["skins"], libObj.skins);
        appendSourceData(srcJson["shopItems"], libObj.shopItems);
        appendSourceData(srcJson["shopPrices"], libObj.shopPrices);
        appendSourceData(srcJson["turnTable"], libObj.turnTable);
        appendSourceData(srcJson["rewardBox"], libObj.rewardBox);
        return libObj;
    }

    /// <summary>
    /// Pairs JSON items with typed items by position. If both are null, nothing happens; if the
    /// counts differ, no item gets a node.
    /// </summary>
    private void appendSourceData<T>(JsonData jsonItems, IList<T> items) where T : RawDefBased
    {
        if (jsonItems == null && items == null)
        {
            return;
        }
        if (jsonItems.Count != items.Count)
        {
            return;
        }
        for (int index = 0; index < jsonItems.Count; index++)
        {
            items[index].__SourceData__ = jsonItems[index];
        }
    }

    /// <summary>
    /// Builds an Id-keyed map sorted by Id, so Values enumerate in ascending Id order. A duplicate
    /// Id makes Add throw.
    /// </summary>
    private IDictionary<int, E> AsMap<E>(IEnumerable<E> inputCollection) where E : BasedDef
    {
        IDictionary<int, E> outputMap = new SortedDictionary<int, E>();
        foreach (E obj in inputCollection)
        {
            outputMap.Add(obj.Id, obj);
        }
        return outputMap;
    }

    /// <summary>
    /// Writes all loaded data to the log as two messages, only in debug builds. The builder is
    /// emptied between the two messages by setting Length to zero.
    /// </summary>
    private void dump()
    {
        if (!Debug.isDebugBuild)
        {
            return;
        }

        var strBuilder = new StringBuilder();

        strBuilder.Append("[Metadata] Dump \n");

        strBuilder.Append("#################  nMissionDefs ################# \n");
        strBuilder.Append(CollectionUtils.ToString(_missionDefs, "\n"));
        strBuilder.Append("\n\n");

        strBuilder.Append("#################  GameOptions Value ################# \n");
        strBuilder.Append(CollectionUtils.ToString(_gameOptionPairs, "\n"));
        strBuilder.Append("\n\n");

        strBuilder.Append("#################  GameOptions Obj ################# \n");
        strBuilder.Append(ObjectUtils.ToStringReflection(_gameOptions));
        strBuilder.Append("\n\n");

        strBuilder.Append("#################  Balls ################# \n");
        strBuilder.Append(CollectionUtils.ToString(_ballDefs, "\n"));
        strBuilder.Append("\n\n");

        strBuilder.Append("#################  BallSizes ################# \n");
        strBuilder.Append(CollectionUtils.ToString(_ballSizeFactorsAsc, ","));
        strBuilder.Append("\n\n");

        strBuilder.Append("#################  PlayerLevelDefs ################# \n");
        strBuilder.Append(string.Format("lowPlayerLevel = {0}, highPlayerLevel = {1}\n", _lowPlayerLevel, _highPlayerLevel));
        strBuilder.Append(CollectionUtils.ToString(_playerLevelDefs.Values, "\n"));
        strBuilder.Append("\n\n");

        Debug.Log(strBuilder);
        strBuilder.Length = 0;

        strBuilder.Append("#################  Skins ################# \n");
        strBuilder.Append(CollectionUtils.ToString(_skinDefs.Values, "\n"));
        strBuilder.Append("\n\n");

        // shop
        strBuilder.Append("#################  ShopItems ################# \n");
        strBuilder.Append(CollectionUtils.ToString(_shopItemDefs.Values, "\n"));
        strBuilder.Append("\n\n");

        strBuilder.Append("#################  ShopPrices ################# \n");
        strBuilder.Append(CollectionUtils.ToString(_shopPriceDefs, "\n"));
        strBuilder.Append("\n\n");

        // turn table
        strBuilder.Append("#################  TurnTable ################# \n");
        strBuilder.Append(CollectionUtils.ToString(_turnTableDefs.Values, "\n"));
        strBuilder.Append("\n\n");

        // 宝箱
        strBuilder.Append("#################  keyBox ################# \n");
        strBuilder.Append(CollectionUtils.ToString(_keyBoxDefs.Values, "\n"));
        strBuilder.Append("\n\n");

        Debug.Log(strBuilder);
    }
}
