/*
 * Numeric keys for countdown timers such as draw-card cooldowns, stat recovery and world-map
 * events. The explicit values run from 0 to 18 without gaps.
 */
using UnityEngine;

/// <summary>
/// 倒计时事件表
/// </summary>
public class CountDownTimeDefine
{
    public enum CountDownType
    {
        //首抽命令
        DrawCardZiTank = 0,
        //热门批量抽1000
        DrawCardHotTankBatch = 1,
        //热门单抽倒计时
        DrawCardHotTankFreeTimes = 2,
        //限量批量抽1000
        DrawCardRedTankBatch = 3,
        //限量单抽倒计时
        DrawCardRedTankFreeTimes = 4,
        //好友推荐刷新倒计时
        HaoYouRecommendRefreshTimes = 5,
        //实体自动回复体力倒计时
        HumanAutoRecoveryPropTiLi = 6,
        //实体自动回复耐力倒计时
        HumanAutoRecoveryPropNaiLi = 7,
        //实体自动回复挑战次数倒计时
        HumanAutoRecoveryPropTiaoZhanCiShu = 8,
        /// <summary>
        /// Values are assigned explicitly, so reordering entries would not change any number
        /// already stored or sent elsewhere.
        /// </summary>
        ZhanKuangInfo = 9,
        OtherZhanKuangInfo = 10,
        NoBattleEndTime = 11,
        YouTianBox = 12,
        HallTankMove = 13,
        CenterCityAutoBuildTime = 14,
        XianShiZhuanHuan = 15,
        XianShiShenZhuang = 16,
        WorldMapZhenYingZhanTime = 17,
        WorldMapJunTuanZhanTime = 18,
    }
}
