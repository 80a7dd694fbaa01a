/*
 * Holds the player's locally saved profile: currency, skins, scores, level progress, prop counts,
 * timers, locale and volumes. Nearly every setter stores the value and then calls CheckReadySave,
 * which asks Model.instance to save the whole profile whenever ApplicationCmd.ifDisPatchSaveData
 * is on, so a single assignment can trigger a save. SaveDataDeal keeps a table of default entries
 * and patches a saved JSON string so that any entry missing from it is appended with its default.
 * SkinData builds ball and background skin lists from shop definitions and looks up skin image
 * names by id.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseInfo
{
    private string userId;

    /// <summary>
    /// 金币个数
    /// </summary>
    public int Coin
    {
        get
        {
            return coinNum;
        }
        set
        {
            if (value > int.MaxValue)
            {
                value = int.MaxValue;
            }
            coinNum = value;
            // Every assignment goes through CheckReadySave, even one that stores the same value
            // again, so frequent updates mean frequent saves while saving is enabled.
            CheckReadySave();
        }
    }

    /// <summary>
    /// Initial coin and gem counts are read from GameDefManager.INSTANCE.GameOptions during
    /// construction, so those definitions must be loaded before any BaseInfo is created; the
    /// default skins below have the same requirement.
    /// </summary>
    private int coinNum = GameDefManager.INSTANCE.GameOptions.FirstCoin;
    /// <summary>
    /// 钻石个数
    /// </summary>
    /// 
    public int Gem
    {
        get
        {
            return gemNum;
        }
        set
        {
            if (value > int.MaxValue)
            {
                value = int.MaxValue;
            }
            gemNum = value;
            CheckReadySave();
        }
    }
    private int gemNum = GameDefManager.INSTANCE.GameOptions.FirstGem;

    /// <summary>
    /// 当前游戏登录用户ID
    /// </summary>
    public string UserId
    {
        get
        {
            return userId;
        }

        // Unlike the other setters, this one does not call CheckReadySave, so changing the user id
        // alone never triggers a save.
        set
        {
            userId = value;
        }
    }

    /// <summary>
    /// 是否通过热云统计
    /// </summary>
    public int IsReYunRange
    {
        get
        {
            return isReYunRange;
        }
        set
        {
            isReYunRange = value;
            CheckReadySave();
        }
    }
    /// <summary>
    /// 当前选择皮肤
    /// </summary>
    public int ChoiceBallSkin
    {
        get
        {
            return choiceSkinBallIndex;
        }
        set
        {
            choiceSkinBallIndex = value;
            CheckReadySave();
        }
    }
    public int ChoiceBgSkin
    {
        get
        {
            return choiceSkinBgIndex;
        }
        set
        {
            choiceSkinBgIndex = value;
            CheckReadySave();
        }
    }

    /// <summary>
    /// 最高分数
    /// </summary>
    public int HighestScore
    {
        get
        {
            return highestScore;
        }
        set
        {
            highestScore = value;
            CheckReadySave();
        }
    }
    /// <summary>
    /// 关卡
    /// </summary>
    public int Level
    {
        get
        {
            return level;
        }
        set
        {
            level = value;
            CheckReadySave();
        }
    }

    /// <summary>
    /// 震动
    /// </summary>
    public bool IsVibrate
    {
        get
        {
            return isVibrate;
        }
        set
        {
            isVibrate = value;
            CheckReadySave();
        }
    }

    /// <summary>
    /// 当前分数
    /// </summary>
    public int Score
    {
        get
        {
            return score;
        }
        set
        {
            score = value;
            CheckReadySave();
        }
    }

    /// <summary>
    /// 当前经验
    /// </summary>
    public double CurExp
    {
        get
        {
            return curExp;
        }
        set
        {
            curExp = value;
            CheckReadySave();
        }
    }
    /// <summary>
    /// 当前扑克2的索引
    /// </summary>
    public int TargetPow
    {
        get
        {
            return targetPow;
        }
        set
        {
            targetPow = value;
            CheckReadySave();
        }
    }
    /// <summary>
    /// 当前小球信息
    /// </summary>
    public string CurBallsInfo
    {
        get
        {
            return curBallsInfo;
        }
        set
        {
            curBallsInfo = value;
            CheckReadySave();
        }
    }
    /// <summary>
    /// 新手任务
    /// </summary>
    public int Mission
    {
        get
        {
            return mission;
        }
        set
        {
            mission = value;
            CheckReadySave();
        }
    }

    /// <summary>
    /// Defaults for a new profile: level 1, vibration on, 100 experience, TargetPow 4, mission 1,
    /// one bomb and one fuse ball, and IsReYunRange -1.
    /// </summary>
    private int highestScore;
    private int score;
    private int level = 1;
    private bool isVibrate = true;
    private double curExp = 100;
    private int targetPow = 4;
    private int mission = 1;
    private string curBallsInfo = "";
    private int choiceSkinBallIndex = GameDefManager.INSTANCE.GameOptions.DefaultBallSkin;
    private int choiceSkinBgIndex = GameDefManager.INSTANCE.GameOptions.DefaultBgSkin;
    private int isReYunRange = -1;

    private int turnGiftBoxYetTimes;
    public int TurnGiftBoxYetTimes
    {
        get
        {
            return turnGiftBoxYetTimes;
        }
        set
        {
            turnGiftBoxYetTimes = value;
            CheckReadySave();
        }
    }

    private int turnYetTimes;
    public int TurnYetTimes
    {
        get
        {
            return turnYetTimes;
        }
        set
        {
            turnYetTimes = value;
            CheckReadySave();
        }
    }
    private int turnLastFreeTurnTime;
    public int TurnLastFreeTurnTime
    {
        get
        {
            return turnLastFreeTurnTime;
        }
        set
        {
            turnLastFreeTurnTime = value;
            CheckReadySave();
        }
    }
    //炸弹球数量
    public int PropBall_Bomb
    {
        get
        {
            return propBall_Bomb;
        }
        set
        {
            propBall_Bomb = value;
            CheckReadySave();
        }
    }
    //导火索球数量
    public int PropBall_Fuse
    {
        get
        {
            return propBall_Fuse;
        }
        set
        {
            propBall_Fuse = value;
            CheckReadySave();
        }
    }
    private int propBall_Bomb=1;
    private int propBall_Fuse = 1;

    private int lastLoginDate;
    public int LastLoginDate
    {
        get
        {
            return lastLoginDate;
        }
        set
        {
            lastLoginDate = value;
            CheckReadySave();
        }
    }

    private bool isDroping;
    public bool IsDroping
    {
        get
        {
            return isDroping;
        }
        set
        {
            isDroping = value;
            CheckReadySave();
        }
    }
    private int keyBoxLevelNumCount;
    public int KeyBoxLevelNumCount
    {
        get
        {
            return keyBoxLevelNumCount;
        }
        set
        {
            keyBoxLevelNumCount = value;
            CheckReadySave();
        }
    }
    private int keyBoxKeyNum;
    public int KeyBoxKeyNum
    {
        get
        {
            return keyBoxKeyNum;
        }
        set
        {
            keyBoxKeyNum = value;
            CheckReadySave();
        }
    }

    /// <summary>
    /// The getter hands out the live list, so adding to or removing from it changes the profile
    /// without calling CheckReadySave; only assigning a whole list through the setter triggers a
    /// save.
    /// </summary>
    private List<KeyBoxItem> keyBoxList = new List<KeyBoxItem>();
    public List<KeyBoxItem> KeyBoxList
    {
        get
        {
            return keyBoxList;
        }

        set
        {
            keyBoxList = value;
            CheckReadySave();
        }
    }

    //震动次数
    private int isShock=1;
    /// <summary>
    /// Wraps isShock, which starts at 1, with the same save-on-set behaviour as the other
    /// properties.
    /// </summary>
    public int Isshoc
    {
        get { return isShock; }
        set { isShock = value; CheckReadySave(); }
    }
    private int freeRedCoinNum = 5;
    public int FreeRedCoinNum
    {
        get
        {
            return freeRedCoinNum;
        }
        set
        {
            freeRedCoinNum = value;
            CheckReadySave();
        }
    }

    private int videoRedCoinNum;
    public int VideoRedCoinNum
    {
        get
        {
            return videoRedCoinNum;
        }
        set
        {
            videoRedCoinNum = value;
            CheckReadySave();
        }
    }

    private int videoRecCount;
    public int VideoRecCount
    {
        get
        {
            return videoRecCount;
        }
        set
        {
            videoRecCount = value;
            CheckReadySave();
        }
    }

    private long lastRecFreeRedTime;
    public long LastRecFreeRedTime
    {
        get
        {
            return lastRecFreeRedTime;
        }
        set
        {
            lastRecFreeRedTime = value;
            CheckReadySave();
        }
    }

    private long onlineTime;
    public long OnLineTime
    {
        get
        {
            return onlineTime;
        }
        set
        {
            onlineTime = value;
            CheckReadySave();
        }
    }

    private string _locale;

    public string Locale
    {
        get
        {
            // The getter normalizes and writes back the stored locale without calling
            // CheckReadySave; any value other than English or Simplified Chinese, including an
            // unset one, reads as Simplified Chinese.
            _locale = ReviseLocale(_locale);

            return _locale;
        }
        set
        {
            _locale = value;

            CheckReadySave();
        }
    }

    private double _soundMusicVolume = 0.5;
    public double SoundMusicVolume
    {
        get
        {
            // Reading a volume clamps it and stores the clamped value back, so an out-of-range
            // value set earlier is corrected on the first read, without a save.
            _soundMusicVolume = ReviseVolume(_soundMusicVolume);
            return _soundMusicVolume;
        }
        set
        {
            _soundMusicVolume = value;

            CheckReadySave();
        }
    }

    private double _soundEffectVolume = 0.5;
    public double SoundEffectVolume
    {
        get
        {
            _soundEffectVolume = ReviseVolume(_soundEffectVolume);

            return _soundEffectVolume;
        }
        set
        {
            _soundEffectVolume = value;
            CheckReadySave();
        }
    }
    private string ReviseLocale(string value)
    {
        if (global::Locale.ENGLISH.Equals(value) || global::Locale.SIMPLIFIED_CHINESE.Equals(value))
        {
            return value;
        }

        return global::Locale.SIMPLIFIED_CHINESE;
    }

    /// <summary>
    /// NaN becomes 0 and the rest is clamped to 0..1 after narrowing to float; for example 1.7
    /// reads as 1, -0.2 as 0 and 0.5 stays 0.5, while 0.3 comes back as roughly 0.30000001 because
    /// of float precision.
    /// </summary>
    private double ReviseVolume(double value)
    {
        if (double.IsNaN(value))
        {
            value = 0;
        }

        value = Mathf.Clamp01((float)value);

        return value;
    }

    public override string ToString()
    {
        return Mmo.ObjectUtils.ToStringReflection(this);
    }

    public void CheckReadySave()
    {
        // Saves only when the global ApplicationCmd.ifDisPatchSaveData flag is on and a Model
        // instance exists; otherwise the change stays in memory until a later save.
        if (ApplicationCmd.ifDisPatchSaveData && null != Model.instance)
        {
            Model.instance.SaveBaseInfo();
        }
    }
}
/// <summary>
/// Plain field container mirroring a subset of the profile; assigning its fields triggers no save.
/// </summary>
public class SaveBaseInfoData
{
    public int Coin;
    public int Gem;
    public int ChoiceSkin;
    public int HighestScore;
    /// <summary>
    /// 关卡
    /// </summary>
    public int Level;
    public bool IsVibrate;
    public int Score;
}
public static class SaveDataDeal
{
    //基础信息中需要添加东西。起始值为0.
    public static BaseInfoData[] BaseInitData = new BaseInfoData[]
    {
       new BaseInfoData("Coin",0),
       new BaseInfoData("Gem",0),
       new BaseInfoData("ChoiceSkin",0),
       new BaseInfoData("HighestScore",0),
       new BaseInfoData("Level",1),
       new BaseInfoData("IsVibrate",0,true,true),
       new BaseInfoData("Score",0),
       new BaseInfoData("CurExp",0)
    };

    /// <summary>
    /// Linear search by exact name that returns the first matching default, or 0 when the name is
    /// not in the table; for example "Level" gives 1 and "Mission" gives 0.
    /// </summary>
    public static float GetBaseInfoInitData(string name)
    {
        for (int i = 0; i < BaseInitData.Length; i++)
        {
            if (BaseInitData[i].Name == name)
            {
                return BaseInitData[i].Value;
            }
        }
        return 0;
    }
    /// <summary>
    /// Same lookup for the boolean default; IsVibrate is the only entry marked boolean, with true,
    /// so every other name yields false.
    /// </summary>
    public static bool GetBaseInfoInitDataBool(string name)
    {
        for (int i = 0; i < BaseInitData.Length; i++)
        {
            if (BaseInitData[i].Name == name)
            {
                return BaseInitData[i].boolValue;
            }
        }
        return false;
    }

    /// <summary>
    /// For each default entry whose name does not occur anywhere in infoStr, a name/value pair is
    /// inserted before the last closing brace. The check is a plain substring search, so a name
    /// also counts as present when it appears inside a longer key or a value, as "Score" does
    /// inside "HighestScore". infoStr must not be null.
    /// </summary>
    public static string DealGetBaseInfo(string infoStr)
    {
        for (int i = 0; i < BaseInitData.Length; i++)
        {
            if (infoStr.IndexOf(BaseInitData[i].Name) == -1)
            {
                // Everything from the last '}' on is dropped, so nested objects are kept.
                int end = infoStr.LastIndexOf('}');
                // Example: for {"Coin":5} missing Gem, end is 9, info is {"Coin":5, the appended
                // text is ,\"Gem\":0} and after the backslash removal the result is
                // {"Coin":5,"Gem":0}. With no closing brace at all, the whole string is kept and a
                // brace is added at the end.
                string info = end >= 0 ? infoStr.Substring(0, end) : infoStr;
                if (!BaseInitData[i].isBool)
                {
                    // The pair is first built with backslash-escaped quotes and the float value's
                    // default string form, so the whole-number defaults print as 0 or 1.
                    infoStr = info + ",\\\"" + BaseInitData[i].Name + "\\\":" + BaseInitData[i].Value + "}";
                }
                else
                {
                    // Boolean entries are written as the literal true or false taken from
                    // boolValue instead of the float value.
                    string isbool = "false";
                    if (BaseInitData[i].boolValue)
                    {
                        isbool = "true";
                    }
                    else
                    {
                        isbool = "false";
                    }
                    infoStr = info + ",\\\"" + BaseInitData[i].Name + "\\\":" + isbool + "}";
                }
                // Removes the backslashes just appended; any backslash earlier in the string is
                // kept.
                infoStr = info + infoStr.Substring(info.Length).Replace("\\", "");
            }
        }

        return infoStr;
    }
}

public class BaseInfoData
{
    public string Name;
    public float Value;
    public bool isBool;
    public bool boolValue;

    /// <summary>
    /// boolValue is assigned only for boolean entries; for numeric ones it stays false whatever
    /// boolvalue is passed.
    /// </summary>
    public BaseInfoData(string name, float value, bool isbool = false, bool boolvalue = false)
    {
        Name = name;
        Value = value;
        this.isBool = isbool;
        if (isbool)
        {
            boolValue = boolvalue;
        }
    }
}


public class BaseInfoData1
{
    public string name;
    public float value;
    public bool isbool;

    public BaseInfoData1()
    {
        Debug.Log("");
    }
}

public class SkinData
{
    public List<BuyBgSkinData> buyBgSkinArr;
    public List<BuyBallSkinData> buyBallSkinArr;

    public SkinData()
    {
        buyBgSkinArr = new List<BuyBgSkinData>();
        buyBallSkinArr = new List<BuyBallSkinData>();
    }
    public void InitBallData(ShopItemDef item)
    {
        BuyBallSkinData ballData = new BuyBallSkinData();
        ballData.ID = item.Id;
        // A shop item counts as unlocked only when freeUnlock is exactly 1; any other value starts
        // it locked.
        ballData.ifUnlock = item.freeUnlock == 1 ? true : false;
        ballData.SkinDef = item.SkinDef;
        this.buyBallSkinArr.Add(ballData);
    }
    public void InitBgData(ShopItemDef item)
    {
        BuyBgSkinData bgData = new BuyBgSkinData();
        bgData.ID = item.Id;
        bgData.ifUnlock = item.freeUnlock == 1 ? true : false;
        bgData.SkinDef = item.SkinDef;
        this.buyBgSkinArr.Add(bgData);
    }
    /// <summary>
    /// Returns the Image of the first ball skin with this id, or an empty string when none matches;
    /// if repeated InitBallData calls add the same id, the earliest entry wins.
    /// </summary>
    public string GetCurBallName(int ballId)
    {
        for (int i = 0; i < this.buyBallSkinArr.Count; ++i)
        {
            if (this.buyBallSkinArr[i].ID == ballId)
            {
                return this.buyBallSkinArr[i].SkinDef.Image;
            }
        }
        return "";
    }
    /// <summary>
    /// Same first-match lookup over the background skins, with an empty string when the id is not
    /// found.
    /// </summary>
    public string GetCurBgname(int bgId)
    {
        for (int i = 0; i < this.buyBgSkinArr.Count; ++i)
        {
            if (this.buyBgSkinArr[i].ID == bgId)
            {
                return this.buyBgSkinArr[i].SkinDef.Image;
            }
        }
        return "";
    }
}
public class BuyBgSkinData
{
    public int ID;
    public bool ifUnlock;
    public SkinDef SkinDef;
}

public class BuyBallSkinData
{
    public int ID;
    public bool ifUnlock;
    public SkinDef SkinDef;
}
