/*
 * Shared game constants and core contracts. It holds enums for audio, time of day, effects, camera
 * depth, entrance, animation, booleans and buffs. Its interfaces cover objects ticked with elapsed
 * seconds, object managers, post-import hooks, copying, table-row mapping, a two-key dictionary
 * and a current/previous sequence. A second namespace adds activity enums for daily tasks, red
 * packets and activity types.
 */
using System;
using Wintellect.PowerCollections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace com.bribevex.Common
{
    /// <summary>
    /// Ids are grouped by magnitude: Bgm at 100000, sound effects counting up by one from 200000,
    /// and HongBaoLaiLa alone at 300000.
    /// </summary>
    public enum AudioId
    {
        Bgm = 100000,
        Button = 200000,
        BuyTank = 200001,
        Attack = 200002,
        TankHeCheng = 200003,
        CoinGet = 200004,
        Close = 200005,
        GameWin = 200006,
        GameLose = 200007,
        Hammer = 200008,
        DoorDown = 200009,
        DoorUp = 200010,
        JidiWin = 200011,
        JidiLose = 200012,
        Warning = 200013,
        HongBaoLaiLa = 300000,
    }

    /// <summary>
    /// Implicit values run from Morning 0 to Night 3 in declaration order.
    /// </summary>
    public enum DayType
    {
        Morning,
        Noon,
        Dusk,
        Night
    }

    /// <summary>
    /// Values fall into numeric bands whose bounds are marked by the Separator members. For
    /// example, battle effects lie between BattleStartSeparator 0 and BattleEndSeparator 19999, and
    /// MJ effects between 40000 and 49999. Comparing a value against these bounds therefore groups
    /// it, and new effects must keep inside their band.
    /// </summary>
    public enum EffectId
    {
        BattleStartSeparator = 0,
        Buff_Fire = 1,
        Buff_Smoke = 2,
        Other_AddEnergy = 10000,
        Other_FullEnergy = 10001,
        Other_BaoDou = 10002,
        Other_TankSelected_Attacker = 10003,
        Other_TankSelected_MainTarget = 10004,
        Other_TankSelected_OtherTarget = 10005,
        HitGroundSmoke_AP = 10006,
        BFX_Other_AddHeal = 10007,
        Other_TankSelected_Boss = 10008,
        BFX_Buff_AddHealth = 10009,
        BFX_Destroy_Death_ShaDai = 10010,
        BFX_Destroy_Hit_ShaDai = 10011,
        BattleEndSeparator = 19999,
        ZhuiJi_Hit_AP = 20000,
        ZhuiJi_Somek_Left = 20001,
        ZhuiJi_Somek_Right = 20002,
        Death_Public = 30000,
        TuanWar_Hit = 30001,
        TuanWar_Hit_Ap = 30002,
        MJStartSeparator = 40000,
        MJBuff_Attack = 40001,
        MJBuff_Defense = 40002,
        MJBuff_Energy = 40003,
        MJBuff_Tactic = 40004,
        MJBuff_Tactic_All = 40005,
        MJDeBuff_Energy = 40006,
        MJEndSeparator = 49999,
        TJBuff_Attack = 50000,
        TJBuff_Defense = 50001,
    }

    /// <summary>
    /// Every Highlight value (20 to 22) is above every base value (-1 to 11), and the UI values are
    /// above Scene.
    /// </summary>
    public enum CameraDepth
    {
        Scene = -1,
        UI2D = 10,
        UI3D = 11,

        SceneHighlight = 20,
        UI2DHighlight = 21,
        UI3DHighlight = 22
    }

    public enum Entrance
    {
        Game = 0,
        EditorBuilder = 1
    }

    /// <summary>
    /// Values are implicit from 0 in declaration order, so inserting a member shifts every later
    /// id; for example, DeathStand is 14.
    /// </summary>
    public enum AnimationId
    {
        Stand,
        Walk,
        Attack,
        Attack_CloseUp,
        Attack_Skill,
        Hit_1,
        Hit_2,
        DeathWeak,
        DeathStrong,
        AddEnergy,
        Stop,
        Turn,
        ChouKa_XiYou,
        ChouKa_ZhanShi,
        
        DeathStand,
        Walk_ZhuiJi,
        Attack_ZhuiJi,
    }

    public enum BoolEnum
    {
        /// <summary>
        /// Explicit 0 and 1 let the enum be cast to and from integer flags.
        /// </summary>
        False = 0,
        True = 1
    }

    public enum BuffType
    {
        LV_DAI_GU_ZHANG = 0,
        ZHUANG_JIA_SUN_HUAI = 1,
        PAO_GUAN_GU_ZHANG = 2,
        DAI_YAO_JIA_GU_ZHANG = 3,
        FA_DONG_JI_GU_ZHANG = 4,
        PAO_TA_GU_ZHUANG = 5,
        HUO_KONG_GU_ZHUANG = 6,
        YOU_XIANG_SUN_HUI = 7,
        CONFIG = 8,
    }

    public interface IAutoInjectUI
    {
        Transform Transform { get; }
        RectTransform RectTransform { get; }

        void OnClick(GameObject go, PointerEventData eventData);
    }

    /// <summary>
    /// Per-object contract: a ulong Guid, a Tick and a FixedTick that both take elapsed seconds, a
    /// settable IsNeedDestroy flag and a Destroy call.
    /// </summary>
    public interface IObject
    {
        ulong Guid { get; }
        bool IsNeedDestroy { get; set; }

        void Tick(float deltaTimeInSecond);
        void FixedTick(float deltaTimeInSecond);
        void Destroy();
        string ToString();
    }

    public interface IObjectManager
    {
        void Tick(float deltaTimeInSecond);
        void Destroy();
    }

    public interface IData
    {
        void PostImportData();
    }

    public interface ICopyInterface
    {
        object ShallowCopy();
        object DeepCopy();
    }

    /// <summary>
    /// Each element reads its fields from an ITableSerializer at a given line index, or passes over
    /// them with SkipField.
    /// </summary>
    public interface ITableDataArrayElement
    {
        void MapData(ITableSerializer s, int lineIndex);

        void SkipField(ITableSerializer s, int lineIndex);

        bool Valid { get; }
    }

    /// <summary>
    /// 通过两个key 来索引某个数据
    /// </summary>
    public interface IPairKeyDictionary<TKey1, TKey2, TValue>
    {
        /// <summary>
        /// 从外部加载初始数据，内部不会自动添加key，必须要把属性表的key在内部建好，并把所有的原始数据添加（包括value为空的）
        /// </summary>
        void AddAll(IPairKeyDictionary<TKey1, TKey2, TValue> propDic);

        /// <summary>
        /// 通过两个key来查询对应的值，如果找不到返回null
        /// </summary>
        TValue this[TKey1 key1, TKey2 key2] { get; }

        /// <summary>
        /// Each key is a Pair holding both keys, so enumerating Keys yields the two parts together.
        /// </summary>
        ICollection<Pair<TKey1, TKey2>> Keys { get; }
        /// <summary>
        /// Unlike the indexer, this reports through its return value whether the key pair exists
        /// and passes the value out.
        /// </summary>
        bool TryGetValue(TKey1 k1, TKey2 k2, out TValue value);
        

        void Add(TKey1 k1, TKey2 k2, TValue value);

        bool Remove(TKey1 k1, TKey2 k2);
    }

    /// <summary>
    /// 序列容器
    /// </summary>
    public interface IPreOrdered<out T>
    {
        T Current { get; }

        /// <summary>
        /// 获取Current前一个的值
        /// </summary>
        T Pre { get; }
    }
}

namespace com.bribevex.Activity
{
    /// <summary>
    /// Explicit values keep each task type's integer fixed, whatever order the members are in.
    /// </summary>
    public enum DailyTaskType
    {
        MAP_LEVEL = 0,      // 地图关卡
        VIDEO_VIEW = 1,     // 观看视频
        COIN_TIME = 2,      // 在线时长(金币)
        TANK_LEVEL = 3,     // 坦克升级
        INVITE_FRIEND = 4,  // 邀请好友
    }

    /// <summary>
    /// 定义点击红包类型
    /// </summary>
    public enum OpenRedPacketType
    {
        VideoRedPacket = 0, //视屏红包
        LevelRedPacket = 1, //关卡红包
        Other = 2,          //其他
    }

    /// <summary>
    /// 定义活动类型
    /// </summary>
    public enum ActivityType
    {
        ServerGift = 0, //服务器礼包
        NewerAward = 1, //新用户免费礼包
        PhoneChip = 2,  //话费碎片
    }
}
