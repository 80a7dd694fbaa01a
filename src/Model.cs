/*
 * Holds the player's saved state in memory and exposes it through getter, setter and adder
 * methods. The constructor loads two JSON blobs from PlayerPrefs, BASE_INFO into baseInfo and
 * BUY_SKIN_DATA into skinData, and builds defaults from GameDefManager when either is missing.
 * Setters only change memory; BASE_INFO is written only by SaveBaseInfo, and BUY_SKIN_DATA only by
 * SaveSkinData. Some setters also notify the UI through the injected ContextDispatcher or through
 * signal singletons.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.context.api;
using com.bribevex.Context.Game.Tower;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using strange.extensions.mediation.impl;
using UnityEngine;

/// <summary>
/// Each construction overwrites the static instance, so the most recently built Model is the one
/// reachable through it.
/// </summary>
public class Model
{
    public static Model instance;

    /// <summary>
    /// Filled by property injection after construction. InitData only calls setters that do not
    /// dispatch, so loading works before injection has happened.
    /// </summary>
    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher ContextDispatcher { get; set; }

    public float victoryFallDistance = 2233.3335f;
    
    /// <summary>
    /// Remains false until InitData has loaded or built baseInfo, so SaveBaseInfo writes nothing
    /// before then.
    /// </summary>
    private bool ifCanSaveBaseInfo;
    public double curLevelMaxExp = 100;
    public string curBallSkinName;
    public string curBgSkinName;

    public bool isShowMenuTipsUI = true;

    public int redGiftState = 0;
    public int redGift_RemoveBall_OnBatterNum = 0;
    public string redGiftUI_OpenState;

    public string redGiftToke_RemoveBall = "";
    public string redGiftToke_StayTime = "";

    public ScBall_openBall TriangleInfo;

    public IDictionary<string, PsSocialUserConnection> socialUserConnections { get; set; }

    public PsSocialUserConnection wechatUserConnection 
    {
        get
        {
            // Returns the connection stored under key "7", or null when the map is missing or has
            // no such key.
            if (socialUserConnections != null && socialUserConnections.ContainsKey("7"))
            {
                return socialUserConnections["7"];
            }
            return null;
        }
    }

    public ScBallGetMyEat myEat;

    public bool isCanFirstGetMyEatInfo = true;

    public bool isGameOverToOverUI;

    public int isNormalRed;
    
    //存储View的字典
    public Dictionary<int, View> UI_View_Dic = new Dictionary<int, View>();

    /// <summary>
    /// The persisted player record; every Get, Set and Add method below reads or writes one of its
    /// members.
    /// </summary>
    public BaseInfo baseInfo;
    public SaveBaseInfoData Save_BaseInfo_Data;

    public SkinData skinData;

    public Model()
    {
        // InitData runs before instance is assigned, so code reached from loading still sees the
        // previous value of Model.instance.
        InitData();
        instance = this;
    }

    public BaseInfo GetBaseInfo()
    {
        return baseInfo;
    }

    public void BaseInfoInit()
    {
        // Starting skins, coins and gems come from GameDefManager options. The key box list starts
        // empty and is padded to nine slots on first use. IsReYunRange is drawn once from 0 to 99,
        // because Range excludes 100, and is then saved with the rest.
        baseInfo = new BaseInfo();
        baseInfo.ChoiceBallSkin = GameDefManager.INSTANCE.GameOptions.DefaultBallSkin;
        baseInfo.ChoiceBgSkin = GameDefManager.INSTANCE.GameOptions.DefaultBgSkin;
        baseInfo.Coin = GameDefManager.INSTANCE.GameOptions.FirstCoin;
        baseInfo.Gem = GameDefManager.INSTANCE.GameOptions.FirstGem;
        baseInfo.HighestScore = 0;
        baseInfo.Level =  1;
        baseInfo.IsVibrate = true;
        baseInfo.Score =  0;
        baseInfo.CurExp = 0;
        baseInfo.TargetPow = 1;
        baseInfo.CurBallsInfo = "";
        baseInfo.Mission = 1;
        baseInfo.TurnGiftBoxYetTimes = 0;
        baseInfo.TurnYetTimes = 0;
        baseInfo.TurnLastFreeTurnTime = 0; //上次免费转盘的日期
        baseInfo.PropBall_Bomb = 1;
        baseInfo.PropBall_Fuse = 1;
        baseInfo.LastLoginDate = 0;
        baseInfo.IsDroping = false;
        baseInfo.KeyBoxLevelNumCount = 0;
        baseInfo.KeyBoxKeyNum = 0;
        baseInfo.KeyBoxList = new List<KeyBoxItem>();
        baseInfo.IsReYunRange = UnityEngine.Random.Range(0, 100);
        baseInfo.FreeRedCoinNum = 5;
    }

    public void InitData()
    {
        // PlayerPrefs returns the "null" default when the key is absent; a stored literal "null"
        // is treated the same way.
        string baseInfoJson = PlayerPrefs.GetString("BASE_INFO", "null");
        if (baseInfoJson == "null")
        {
            BaseInfoInit();
        }
        else
        {
            // On a parse failure, baseInfo falls back to the defaults.
            try
            {
                // Members absent from the stored JSON keep whatever BaseInfo's own constructor
                // gives them, not the BaseInfoInit defaults.
                baseInfo = JsonMapper.ToObject<BaseInfo>(baseInfoJson);
            }
            catch(Exception e)
            {
                Console.WriteLine(e);
                BaseInfoInit();
            }
        }
        Debug.Log(string.Format("[Model] Load BASE_INFO \nRaw:{0}\n Decoded:{1}", baseInfoJson, baseInfo));
        // Saving is enabled only now, when baseInfo holds either the loaded data or the default
        // data.
        ifCanSaveBaseInfo = true;

        string buySkinJson = PlayerPrefs.GetString("BUY_SKIN_DATA", "null");
        if (buySkinJson == "null")
        {
            // On first run, skin ownership is built from the shop definitions and stored at once.
            InitShopData();
            SaveSkinData();
        }
        else
        {
            skinData = JsonMapper.ToObject<SkinData>(buySkinJson);
            // Saved data is extended with shop items added since it was last stored, then written
            // back so the extension persists.
            CheckNewSkin();
            SaveSkinData();
        }
        // The skin names are cached from the chosen indices; SetChoiceBallSkin and SetChoiceBgSkin
        // refresh them later.
        curBallSkinName = skinData.GetCurBallName(GetChoiceBallSkin(""));
        curBgSkinName = skinData.GetCurBgname(GetChoiceBgSkin(""));

        // When Util.SpecificDateNum() exceeds the stored LastLoginDate, TurnYetTimes is reset to 0
        // and the new value is stored. A fresh record has LastLoginDate 0, so this always runs on
        // first launch. These changes reach PlayerPrefs only at the next SaveBaseInfo.
        if (Util.SpecificDateNum() > GetLastLoginDate(""))
        {
            SetTurnYetTimes(0);
            SetLastLoginDate(Util.SpecificDateNum());
        }
        Debug.Log(string.Format("[Model] Load BUY_SKIN_DATA \nRaw:{0}\n Decoded:{1}", buySkinJson, skinData));
    }

    public void SaveBaseInfo()
    {
        if (ifCanSaveBaseInfo)
        {
            Debug.Log("SaveBaseInfo >>>");
            string jsonStr = JsonMapper.ToJson(baseInfo);
            PlayerPrefs.SetString("BASE_INFO", jsonStr);
        }
    }
    
    public void SaveData()
    {
        // Serializes baseInfo as SaveBaseInfo does, but passes the text to
        // MessageManager.SendClientData and does not check ifCanSaveBaseInfo.
        string jsonStr = JsonMapper.ToJson(baseInfo);
        MessageManager.Instance.SendClientData(jsonStr);
    }

    private void InitShopData()
    {
        skinData = new SkinData();

        var shopDefs = GameDefManager.INSTANCE.GetShopItemDefs();
        foreach (ShopItemDef shopDef in shopDefs)
        {
            // Definitions of Type 1 become ball skins and Type 2 background skins; other types are
            // skipped.
            if (shopDef.Type == 1)
            {
                skinData.InitBallData(shopDef);
            }
            else if(shopDef.Type == 2)
            {
                skinData.InitBgData(shopDef);
            }
        }
    }

    public void SaveSkinData()
    {
        Debug.Log("皮肤保存成功");
        string skinDataJson = JsonMapper.ToJson(skinData);
        PlayerPrefs.SetString("BUY_SKIN_DATA", skinDataJson);
    }

    private void CheckNewSkin()
    {
        var shopDefs = GameDefManager.INSTANCE.GetShopItemDefs();
        List<ShopItemDef> ballShopDefs = new List<ShopItemDef>();
        List<ShopItemDef> bgShopDefs = new List<ShopItemDef>();
        foreach (ShopItemDef shopDef in shopDefs)
        {
            if (shopDef.Type == 1)
            {
                ballShopDefs.Add(shopDef);
            }
            else if (shopDef.Type == 2)
            {
                bgShopDefs.Add(shopDef);
            }
        }
            
        // Stored entries are matched to definitions by position. With 5 stored ball entries and 7
        // ball definitions, definitions 5 and 6 are added. Nothing is removed when there are fewer
        // definitions than stored entries.
        if (ballShopDefs.Count > skinData.buyBallSkinArr.Count)
        {
            for (int i = skinData.buyBallSkinArr.Count; i < ballShopDefs.Count; i++)
            {
                skinData.InitBallData(ballShopDefs[i]);
            }
        }
        if (bgShopDefs.Count > skinData.buyBgSkinArr.Count)
        {
            for (int i = skinData.buyBgSkinArr.Count; i < bgShopDefs.Count; i++)
            {
                skinData.InitBgData(bgShopDefs[i]);
            }
        }
    }
    
    public string UserId
    {
        get { return baseInfo.UserId; }
        set { baseInfo.UserId = value; }
    }

    public void SetCoin(int coin, string eventString = "")
    {
        baseInfo.Coin = coin;
        // Coin changes dispatch TopUI_UpdateCoinNum with the new total; the gem methods below send
        // no event.
        ContextDispatcher.Dispatch("TopUI_UpdateCoinNum", baseInfo.Coin);
    }

    public void AddCoin(int addCoin, string eventString = "")
    {
        baseInfo.Coin += addCoin;
        ContextDispatcher.Dispatch("TopUI_UpdateCoinNum", baseInfo.Coin);
    }

    public int GetCoin(string eventString = "")
    {
        return baseInfo.Coin;
    }

    public void SetGem(int gem, string eventString = "")
    {
        baseInfo.Gem = gem;
    }

    public void AddGem(int addGem, string eventString = "")
    {
        baseInfo.Gem += addGem;
    }

    public int GetGem(string eventString = "")
    {
        return baseInfo.Gem;
    }

    public void SetHighestScore(int heightestScore, string eventString = "")
    {
        baseInfo.HighestScore = heightestScore;
    }

    public void AddHighestScore(int addNum, string eventString = "")
    {
        baseInfo.HighestScore += addNum;
    }

    public int GetHighestScore(string eventString = "")
    {
        return baseInfo.HighestScore;
    }

    public void SetLevel(int level, string eventString = "")
    {
        baseInfo.Level = level;
        OnPlayerLevelChanged();
    }

    public void AddLevel(int addNum, string eventString = "")
    {
        baseInfo.Level += addNum;
        OnPlayerLevelChanged();
    }

    public int GetLevel(string eventString = "")
    {
        return baseInfo.Level;
    }
    
    //引导用
    void OnPlayerLevelChanged()
    {
        // Sends the whole baseInfo with the level event, then asks the UI signal manager to open
        // the UI named UIDefine.Name.End. Both level setters call this after storing.
        ContextDispatcher.Dispatch("Player_PlayerLevelChanged", baseInfo);
        Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
        {
            UIName = UIDefine.Name.End
        });
    }
    
    public void SetIsVibrate(bool isVibrate, string eventString = "")
    {
        baseInfo.IsVibrate = isVibrate;
    }

    public bool GetIsVibrate(string eventString = "")
    {
        return baseInfo.IsVibrate;
    }

    public void SetScore(int score, string eventString = "")
    {
        baseInfo.Score = score;
    }

    public void AddScore(int addNum, string eventString = "")
    {
        baseInfo.Score += addNum;
    }

    public int GetScore(string eventString = "")
    {
        return baseInfo.Score;
    }

    public void SetCurExp(double curExp, string eventString = "")
    {
        baseInfo.CurExp = curExp;
    }

    public void AddCurExp(double addNum, string eventString = "")
    {
        baseInfo.CurExp += addNum;
    }

    public double GetCurExp(string eventString = "")
    {
        return baseInfo.CurExp;
    }

    public void SetTargetPow(int targetPow, string eventString = "")
    {
        baseInfo.TargetPow = targetPow;
    }

    public void AddTargetPow(int addNum, string eventString = "")
    {
        baseInfo.TargetPow += addNum;
    }

    public int GetTargetPow(string eventString = "")
    {
        return baseInfo.TargetPow;
    }

    public void SetMission(int mission, string eventString = "")
    {
        baseInfo.Mission = mission;
        // Each mission change refreshes the main view's mission display through the tower signal
        // manager.
        Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshMainViewMissionSignal.Dispatch();
    }

    public void AddMission(int addNum, string eventString = "")
    {
        baseInfo.Mission += addNum;
        Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshMainViewMissionSignal.Dispatch();
    }

    public int GetMission(string evnetString = "")
    {
        return baseInfo.Mission;
    }

    public void SetCurBallsInfo(string curBallsInfo, string evnetString = "")
    {
        baseInfo.CurBallsInfo = curBallsInfo;
    }

    public string GetCurBallsInfo(string evnetString = "")
    {
        return baseInfo.CurBallsInfo;
    }

    public void SetChoiceBallSkin(int choiceSkinBallIndex, string eventString = "")
    {
        baseInfo.ChoiceBallSkin = choiceSkinBallIndex;
        // Keeps curBallSkinName in step with the index just stored.
        curBallSkinName = skinData.GetCurBallName(GetChoiceBallSkin(""));
    }

    public int GetChoiceBallSkin(string eventString = "")
    {
        return baseInfo.ChoiceBallSkin;
    }

    public void SetChoiceBgSkin(int choiceSkinBgIndex, string eventString = "")
    {
        baseInfo.ChoiceBgSkin = choiceSkinBgIndex;
        curBgSkinName = skinData.GetCurBgname(GetChoiceBgSkin(""));
    }

    public int GetChoiceBgSkin(string eventString = "")
    {
        return baseInfo.ChoiceBgSkin;
    }

    public void SetLocale(string locale, string eventString = "")
    {
        baseInfo.Locale = locale;
    }

    public string GetLocale(string evnetString = "")
    {
        return baseInfo.Locale;
    }

    public void SetSoundMusicVolume(double soundMusicVolume, string eventString = "")
    {
        baseInfo.SoundMusicVolume = soundMusicVolume;
    }

    public double GetSoundMusicVolume(string eventString = "")
    {
        return baseInfo.SoundMusicVolume;
    }

    public void SetSoundEffectVolume(double soundEffectVolume, string eventString = "")
    {
        baseInfo.SoundEffectVolume = soundEffectVolume;
    }

    public double GetSoundEffectVolume(string eventString = "")
    {
        return baseInfo.SoundEffectVolume;
    }

    public void SetTurnGiftBoxYetTimes(int turnGiftBoxYetTimes, string eventString = "")
    {
        // Caps the value at Turn_GiftBoxMaxTimes: with a maximum of 5, setting 7 stores 5. Smaller
        // values are stored as given.
        if (turnGiftBoxYetTimes > GameDefManager.INSTANCE.GameOptions.Turn_GiftBoxMaxTimes)
        {
            turnGiftBoxYetTimes = GameDefManager.INSTANCE.GameOptions.Turn_GiftBoxMaxTimes;
        }
        baseInfo.TurnGiftBoxYetTimes = turnGiftBoxYetTimes;
    }

    public void AddTurnGiftBoxYetTimes(int addNum, string eventString = "")
    {
        // Once the count is at or above the maximum, it is snapped to the maximum and addNum is
        // ignored.
        if (baseInfo.TurnGiftBoxYetTimes >= GameDefManager.INSTANCE.GameOptions.Turn_GiftBoxMaxTimes)
        {
            baseInfo.TurnGiftBoxYetTimes = GameDefManager.INSTANCE.GameOptions.Turn_GiftBoxMaxTimes;
            return;
        }
        baseInfo.TurnGiftBoxYetTimes += addNum;
    }

    public int GetTurnGiftBoxYetTimes(string eventString = "")
    {
        return baseInfo.TurnGiftBoxYetTimes;
    }

    public void SetTurnYetTimes(int turnYetTimes, string eventString = "")
    {
        baseInfo.TurnYetTimes = turnYetTimes;
    }

    public void AddTurnYetTimes(int addNum, string eventString = "")
    {
        baseInfo.TurnYetTimes += addNum;
    }

    public int GetTurnYetTimes(string evnetString = "")
    {
        return baseInfo.TurnYetTimes;
    }

    public void SetTurnLastFreeTurnTime(int turnLastFreeTurnTime, string eventString = "")
    {
        baseInfo.TurnLastFreeTurnTime = turnLastFreeTurnTime;
    }

    public int GetTurnLastFreeTurnTime(string evnetString = "")
    {
        return baseInfo.TurnLastFreeTurnTime;
    }

    public void SetPropBall_Bomb(int PropBall_Bomb, string eventString = "")
    {
        baseInfo.PropBall_Bomb = PropBall_Bomb;
    }

    public void AddPropBall_Bomb(int addNum, string eventString = "")
    {
        baseInfo.PropBall_Bomb += addNum;
    }

    public int GetPropBall_Bomb(string evnetString = "")
    {
        return baseInfo.PropBall_Bomb;
    }

    public void SetPropBall_Fuse(int propBall_Fuse, string eventString = "")
    {
        baseInfo.PropBall_Fuse = propBall_Fuse;
    }

    public void AddPropBall_Fuse(int addNum, string eventString = "")
    {
        baseInfo.PropBall_Fuse += addNum;
    }

    public int GetPropBall_Fuse(string evnetString = "")
    {
        return baseInfo.PropBall_Fuse;
    }

    public void SetLastLoginDate(int lastLoginDate, string eventString = "")
    {
        baseInfo.LastLoginDate = lastLoginDate;
    }

    public int GetLastLoginDate(string evnetString = "")
    {
        return baseInfo.LastLoginDate;
    }

    public void SetIsDroping(bool isDroping, string eventString = "")
    {
        baseInfo.IsDroping = isDroping;
    }

    public bool GetIsDroping(string evnetString = "")
    {
        return baseInfo.IsDroping;
    }

    public void SetKeyBoxLevelNumCounte(int keyBoxLevelNumCount, string eventString = "")
    {
        baseInfo.KeyBoxLevelNumCount = keyBoxLevelNumCount;
    }

    public void AddKeyBoxLevelNumCount(int addNum, string eventString = "")
    {
        baseInfo.KeyBoxLevelNumCount += addNum;
    }

    public int GetKeyBoxLevelNumCount(string evnetString = "")
    {
        return baseInfo.KeyBoxLevelNumCount;
    }

    public void SetKeyBoxKeyNum(int keyBoxKeyNum, string eventString = "")
    {
        // Caps the key count at 3; this setter applies no lower bound.
        if (keyBoxKeyNum > 3)
        {
            keyBoxKeyNum = 3;
        }
        baseInfo.KeyBoxKeyNum = keyBoxKeyNum;
    }

    public void AddKeyBoxKeyNum(int addNum, string eventString = "")
    {
        // Increases are blocked from 3 upward and decreases from 0 downward; otherwise addNum is
        // added in full. So 2 + 1 gives 3, 3 + 1 stays 3, and 0 - 1 stays 0.
        if (
            (addNum > 0 && baseInfo.KeyBoxKeyNum >= 3) ||
            (addNum < 0 && baseInfo.KeyBoxKeyNum <= 0)
        ) {
            addNum = 0;
        }
        baseInfo.KeyBoxKeyNum += addNum;
    }

    public int GetKeyBoxKeyNum(string evnetString = "")
    {
        return baseInfo.KeyBoxKeyNum;
    }

    public void SetKeyBoxList(int index, KeyBoxItem item, string eventString = "")
    {
        // An empty list is first padded with nine blank items, so index must then be 0 to 8. A
        // loaded list of another length keeps its own length.
        if (baseInfo.KeyBoxList.Count == 0)
        {
            
            for (int i = 0; i < 9; i++)
            {
                baseInfo.KeyBoxList.Add(new KeyBoxItem());
            }
        }
        baseInfo.KeyBoxList[index] = item;
    }
    public void SetNewKeyBoxList(string eventString = "")
    {
        // Replaces the list object, so a list returned earlier by GetKeyBoxList is no longer the
        // stored one.
        baseInfo.KeyBoxList = new List<KeyBoxItem>();
        for (int i = 0; i < 9; i++)
        {
            baseInfo.KeyBoxList.Add(new KeyBoxItem());
        }
    }
    public List<KeyBoxItem> GetKeyBoxList(string evnetString = "")
    {
        if (baseInfo.KeyBoxList.Count == 0)
        {
            
            for (int i = 0; i < 9; i++)
            {
                baseInfo.KeyBoxList.Add(new KeyBoxItem());
            }
        }
        // Returns the live list, so a caller's changes alter baseInfo directly and are saved with
        // it.
        return baseInfo.KeyBoxList;
    }
}
