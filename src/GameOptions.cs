/*
 * Declares the global tuning values and the attribute that ties each field to a numeric option id
 * in the metadata. GameDefManager reads the attribute by reflection, converts the option text to
 * the field's type and overwrites the field. A field whose id has no row keeps the value written
 * here.
 */
using System;
using Mmo;

/// <summary>
/// Id is the option id matched against the metadata rows; the parameterless constructor leaves it
/// 0.
/// </summary>
public class GameOptionAttr : Attribute
{
    public GameOptionAttr()
    {
    }

    public GameOptionAttr(int n)
    {
        this.Id = n;
    }

    public int Id { get; set; }
}

// 全局参数元数据，可通过sharedInstance访问进行初始化
public class GameOptions
{
    /** 首次给金币数量  */
    [GameOptionAttr(1001)]
    public int FirstCoin = 8;
    /** 首次给宝石数量*/
    [GameOptionAttr(1002)]
    public int FirstGem = 8;

    /// <summary>
    /// 合成道具（新手礼包赠送）
    /// </summary>
    [GameOptionAttr(1003)]
    public int FuseBallNum  = 1;
    /// <summary>
    /// 炸弹道具（新手礼包赠送）
    /// </summary>
    [GameOptionAttr(1004)]
    public int BombNum = 1;
    /** 音效播放时间  */
    [GameOptionAttr(1057)]
    public double AudioEffectMinPeriod = 0.1;

    [GameOptionAttr(1101)]
    public int BallMinBall = 1;
    [GameOptionAttr(1102)]
    public int BallMaxBall = 31;

    /// <summary>
    /// Fields with no initializer, such as these skin ids, start at 0 unless the metadata supplies
    /// a value.
    /// </summary>
    [GameOptionAttr(1301)]
    public int DefaultBallSkin;
    [GameOptionAttr(1302)]
    public int DefaultBgSkin;

    /// <summary>
    /// Array fields go through the same conversion from option text. The values here are the
    /// defaults kept when ids 9901 to 9903 are absent.
    /// </summary>
    [GameOptionAttr(9901)]
    public int[] TestInt32Arr = new[] { 1, 2, 3 };

    [GameOptionAttr(9902)]
    public string[] TestStringArr = new[] { "1a", "2a", "3a" };

    [GameOptionAttr(9903)]
    public double[] TestDoubleArr = new[] { 1.5, 2.5, 3.5 };

    #region 转盘

    /**  0.5小时倒计时 */
    [GameOptionAttr(1041)]
    public int Turn_FreeMin;
    /**  每日最大转动次数 */
    [GameOptionAttr(1042)]
    public int Turn_DailyTimes;

    /**  充值礼包，转盘上礼包最大次数 */
    [GameOptionAttr(1043)]
    public int Turn_GiftBoxMaxTimes = 0;

    /**  充值礼包.类型 */
    [GameOptionAttr(1044)]
    public int Turn_GiftBoxType;

    /**  充值礼包.领取数量 */
    [GameOptionAttr(1045)]
    public int Turn_GiftBoxNum;

    #endregion


    #region 红包

    /** 红包红包广告间隔红包最大次数  */
    [GameOptionAttr(1401)]
    public double RedGiftAd_RestMax = 10;
    /** 红包红包广告间隔红包计数超过此数后，红包广告开始开放  */
    [GameOptionAttr(1402)]
    public double RedGiftAd_Max = 10;
    /** 红包红包广告开放后，两次红包广告的间隔时间，避免第8个红包和第9个红包都又出现红包广告。（由于广告在围观合成后产生）  */
    [GameOptionAttr(1403)]
    public int RedGiftAd_MinTimeDis = 10;
    /** 围观合成获得道具数量  */
    [GameOptionAttr(1404)]
    public int RedGiftAd_ItemNum = 10;

    #endregion

    #region 广告
    /** 看广告获得球数量  */
    [GameOptionAttr(1051)]
    public int Ad_GetRandomBallNum;
    /** 看广告获得炸弹数量  */
    [GameOptionAttr(1052)]
    public int Ad_GetBombBallNum;

    /** 商城广告按钮获得金币  */
    [GameOptionAttr(1061)]
    public int ShopAdBtnGetCoin;
    #endregion

    /** 小球运动的速度系数 */
    [GameOptionAttr(1408)]
    public double BallMoveCoefficient = 1;
    /** 宝箱钥匙展示等级 */
    [GameOptionAttr(1071)]
    public int ShowKeyLevelMix = 1;
    /** 宝箱钥匙展示等级 */
    [GameOptionAttr(1072)]
    public int ShowKeyLevelMax = 2;
}
