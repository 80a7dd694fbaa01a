/*
 * Declares integer identifiers for red-point nodes as one nested enum in which every member has an
 * explicit value. The enclosing class only scopes the enum, so members are reached as
 * RedPointNameDefine.RedPointNameType.X. Declaration order has no effect; only the numbers matter.
 * Related members often share digit runs, for example a 2-prefixed and a 3-prefixed value with the
 * same remaining digits, or odd/even neighbours.
 */
namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Has no fields or methods of its own; it exists only to hold the enum below.
    /// </summary>
    public class RedPointNameDefine
    {
        /// <summary>
        /// 红点名称 不要随便改变了 因为服务器串表会依赖这个值
        /// UI名称=红点名称+"100"，UI名称=红点名称+"200"，UI名称=红点名称+"300"，UI名称=红点名称+"400"，UI名称=红点名称+"500"，UI名称=红点名称+"600"，
        /// </summary>
        public enum RedPointNameType
        {
            // 抽卡红点
            ChouKaZhuJieMian                = 1001,
            /// <summary>
            /// These two take 2001 and 2002, starting with 2 where ChouKaZhuJieMian starts with 1.
            /// </summary>
            ChouKa2JiJieMianPuTong          = 2001,
            ChouKa2JiJieMianRedCard         = 2002,
            /// <summary>
            /// ChouKa3ZiKa to ChouKa3RedKa are consecutive, 3001 through 3004, and ChouKaJinBox
            /// follows at 3005.
            /// </summary>
            ChouKa3ZiKa                     = 3001,
            ChouKa3JinKa                    = 3002,
            ChouKa3HotKa                    = 3003,
            ChouKa3RedKa                    = 3004,
            ChouKaJinBox                    = 3005,
            /// <summary>
            /// The last two box members jump to 3096 and 3097, so the box values are not one
            /// contiguous run: stepping +1 from ChouKaJinBox gives 3006, which no member holds.
            /// </summary>
            ChouKaHotBox                    = 3096,
            ChouKaRedBox                    = 3097,
            
            // 阵容红点
            ZhenRongZhuJieMian              = 1002,
            /// <summary>
            /// The ZhenRong1 values change their leading digits by depth: 32001 for the button,
            /// 42001 for the slot, and 50001-50003 for the three members under it.
            /// </summary>
            ZhenRong1ChengYuanBtn           = 32001,
            ZhenRong1ChengYuanKong1         = 42001,
            ZhenRong1ChengYuanKong1ZhuangBei= 50001,
            ZhenRong1ChengYuanKong1Change   = 50002,
            ZhenRong1ChengYuanKong1JinJie   = 50003,

            // 背包红点
            BagZhuJieMianRed                = 1003,
            /// <summary>
            /// BagZhuJieMianRed and BagZhuJieMianNew take the adjacent values 1003 and 1004, and
            /// the same odd/even pairing repeats below.
            /// </summary>
            BagZhuJieMianNew                = 1004,
            /// <summary>
            /// From 2101 to 2114 each category takes an odd value for its ErJiJie member and the
            /// next even value for its New member, e.g. BagTankErJiJie 2101 and BagTankErJiJieNew
            /// 2102.
            /// </summary>
            BagTankErJiJie                  = 2101,
            BagTankErJiJieNew               = 2102,
            BagDaoJuErJiJie                 = 2103,
            BagDaoJuErJiJieNew              = 2104,
            BagEquipErJiJie                 = 2105,
            BagEquipErJiJieNew              = 2106,
            BagXunZhangErJiJie              = 2107,
            BagXunZhangErJiJieNew           = 2108,
            BagTuZhiErJiJie                 = 2109,
            BagTuZhiErJiJieNew              = 2110,
            BagChengYuanErJiJie             = 2111,
            BagChengYuanErJiJieNew          = 2112,
            BagMingJiangErJiJie             = 2113,
            BagMingJiangErJiJieNew          = 2114,
            /// <summary>
            /// These continue the odd/even run after the 2113-2114 pair, as 2115 and 2116.
            /// </summary>
            BagTeJiPopRedpoint              = 2115, // 背包特机出现红点
            BagTeJiPopNew                   = 2116, // 背包特机出现New
            /// <summary>
            /// The 33001-33016 block interleaves the same way: each SuiPianBiaoQian member is odd
            /// and its New partner is the next even number, so 33015 pairs with 33016, although the
            /// source lists the New members before the other SuiPianBiaoQian ones.
            /// </summary>
            BagTeJiSuiPianBiaoQian          = 33015, // 碎片标签红点
            BagTeJiInBagNew                 = 33016, // 碎片标签New
            BagTankNew                      = 33002,
            BagDaoJuNew                     = 33004,
            BagEquipNew                     = 33006,
            BagXunZhangNew                  = 33008,
            BagTuZhiNew                     = 33010,
            BagChengYuanNew                 = 33012,
            BagMingJiangNew                 = 33014,
            BagTankSuiPianBiaoQian          = 33001,
            BagDaoJuSuiPianBiaoQian         = 33003,
            BagEquipSuiPianBiaoQian         = 33005,
            BagXunZhangSuiPianBiaoQian      = 33007,
            BagTuZhiSuiPianBiaoQian         = 33009,
            BagChengYuanSuiPianBiaoQian     = 33011,
            BagMingJiangSuiPianBiaoQian     = 33013,
            
            // 邮件红点
            Email                           = 2114001,
            
            // 商店红点
            Mainshop                        = 1150,
            DuiHuanShop                     = 1151,
            
            /// <summary>
            /// Shop values run without gaps from 2115000 to 2115006 and continue at 2115007 and
            /// 2115008 with ShopShenMi and ShopTeJi further down.
            /// </summary>
            ShopTank                        = 2115000,
            ShopEquipReward                 = 2115001,
            ShopShengWangReward             = 2115002,
            ShopJunTuanReward               = 2115003,
            ShopTuZhi                       = 2115004,
            ShopMingJiang                   = 2115005,
            ShopXingYun                     = 2115006,
            
            // 坦克试炼红点
            TankShiLian                     = 2101104,
            
            // 任务成就
            RenWuChengJiuZhuJieMian         = 1005,
            /// <summary>
            /// These are 2201 and 2202, while RenWuChengJiuZhuJieMian is 1005.
            /// </summary>
            RenWuBiaoQian                   = 2201,
            ChengJiuBiaoQian                = 2202,
            
            // 图鉴
            TankDaShiFirst                  = 4008,
            TankDaShiSecond                 = 4020,
            
            // 活动界面
            HuoDongStatic                   = 1124,
            HuoDongDynamic                  = 1120,
            
            // 回收
            HuiShou                         = 1130,
            
            // 科技
            KeJi                            = 1010,
            
            // 副本
            FuBen                           = 1012,

            // 其他功能
            OtherFunction                   = 1140,
            
            // 聊天
            ChatZhuJieMian                  = 1160,
            /// <summary>
            /// Each Btn value 211600n has a Condition value 311600n that differs only in the
            /// leading digit, e.g. ChatJunTuanBtn 2116002 and ChatJunTuanCondition 3116002.
            /// </summary>
            ChatSiLiaoBtn                   = 2116001,
            ChatJunTuanBtn                  = 2116002,
            ChatZhenYingBtn                 = 2116003,
            ChatSiLiaoCondition             = 3116001,
            /// <summary>
            /// This value has eight digits, 31160010, so it lies outside the seven-digit
            /// 3116001-3116003 run rather than following ChatSiLiaoCondition.
            /// </summary>
            ChatSiLiaoChtFriendCondition    = 31160010,
            ChatJunTuanCondition            = 3116002,
            ChatZhenYingCondition           = 3116003,
            
            // 万国战场
            WorldMain                       = 1170,
            /// <summary>
            /// ZhenYin 2117000 and YunBiao 2117001 pair with ZhenYinCondition 3117000 and
            /// YunBiaoCondition 3117001 by the same leading-digit change.
            /// </summary>
            ZhenYin                         = 2117000,
            YunBiao                         = 2117001,
            
            // 伽略宁要塞
            JiaLiNingMain                   = 1180,
            /// <summary>
            /// Shares 2118001 with RongYaoBeiSaiReward, and JiaLiNingMain shares 1180 with
            /// RongYaoBeiSai. C# allows this, but members with equal values are the same enum
            /// value, compare equal, and cannot both be case labels in one switch.
            /// </summary>
            JiaLiNingZhenYing               = 2118001,
            
            // 万国战场列表
            WorldListBtn                    = 2117002,
            /// <summary>
            /// WorldListBtn continues the 2117xxx run at 2117002, and the condition members
            /// continue 3117xxx up to 3117004.
            /// </summary>
            ZhenYinCondition                = 3117000,
            YunBiaoCondition                = 3117001,
            JuDianTouZi                     = 3117002,
            JuDianChaiFang                  = 3117003,
            HuSongYaoQing                   = 3117004,
            
            // 挑战主界面
            TiaoZhanMain                    = 1011,
            
            // 强敌来袭
            QiangDiLaiXi                    = 2101105,
            /// <summary>
            /// These nine-digit values are the parent 2101105 with its leading 2 replaced by 3 and
            /// 01 or 02 appended. The same rule produces ZhanGongCondition 310130101 and the
            /// MingJiangKong1 and JunTuan values below, all within int range.
            /// </summary>
            QiangDiLaiXiShangHai            = 310110501,
            QiangDiLaiXiCanYu               = 310110502,
            
            // 战功
            ZhanGongMain                    = 1013,
            ZhanGongToggle                  = 2101301,
            ZhanGongCondition               = 310130101,
            
            // 金蛇的秘密军械库
            JinXiuMain                      = 1006,
            JinXiuMingJiang                 = 1014,
            MingJiangKong1                  = 2101401,
            MingJiangKong1CanShangZhen      = 310140101,
            MingJiangKong1CanExhangge       = 310140102,
            
            // 剿匪营地
            JiaoFei                         = 2101110,
            /// <summary>
            /// The three JiaoFei values are consecutive, 3101111 to 3101113.
            /// </summary>
            JiaoFeiQiYu                     = 3101111,
            JiaoFeiHasPaoDan                = 3101112,
            JiaoFeiTreasureBox              = 3101113,
            
            // 竞技场
            JingJiChang                     = 2101100,
            /// <summary>
            /// JingJiChangCanLingReward 3101100 is the parent 2101100 with its leading digit
            /// changed.
            /// </summary>
            JingJiChangRemainAttackCount    = 3101110,
            JingJiChangCanLingReward        = 3101100,
            
            // 军团主界面
            JunTuanMain                     = 1015,
            /// <summary>
            /// The three JunTuan tab values 2101501-2101503 each have conditions built by the
            /// nine-digit rule, e.g. 2101502 gives 310150201 to 310150203.
            /// </summary>
            JunTuanBuild                    = 2101501,
            JunTuanBuildCondition           = 310150101,
            JunTuanBuildBoxCondition        = 310150102,
            JunTuanFuBen                    = 2101502,
            JunTuanFuBenConditon            = 310150201,
            JunTuanFuBenBox1Conditon        = 310150202,
            JunTuanFuBenBox2Conditon        = 310150203,
            JunTuanShenQingList             = 2101503,
            JunTuanShenQingBtnList          = 310150301,

            // 装备红点
            EquipCanEquip                   = 41001,
            /// <summary>
            /// The Equip and XunZhang action values are parallel runs, 41001-41003 and 41013-41015,
            /// twelve apart.
            /// </summary>
            EquipCanChange                  = 41002,
            EquipCanShengJi                 = 41003,
            // 勋章红点
            XunZhangCanEquip                = 41013,
            XunZhangCanChange               = 41014,
            XunZhangCanJingJie              = 41015,
            // 装备勋章页签红点槽位
            EquipSlot1                      = 31001,
            XunZhangSlot1                   = 31005,
            // 改装槽位1的工作台节点
            Slot1TankShengJi                = 400011,
            /// <summary>
            /// The four workbench values step by 6: 400011, 400017, 400023 and 400029. Their
            /// toggles below, 30011-30014, step by 1.
            /// </summary>
            Slot1TankJinJie                 = 400017,
            GaiZao1Condition                = 400023,
            Slot1TankShengXing              = 400029,
            // 改装槽位1坦克的3个tab节点
            SlotTankShengJiToggle           = 30011,
            SlotTankJinJieToggle            = 30012,
            GaiZaoToggle                    = 30013,
            SlotTankShengXingToggle         = 30014,
            // 是否拥有额外坦克
            Slot1Tank1                      = 30001,
            Slot1Tank1Toggle                = 2003,
            // 装甲怪
            ZhuangJiaMonster                = 2101101,
            // 经营副本 按钮红点
            JingYingFuBenMission            = 2101200,
            // 普通副本 按钮红点
            PuTongFuBenMission              = 2101201,
            // 日常副本 按钮红点
            RiChangFuBen                    = 2101202,
            /// <summary>
            /// The RiChangFuBen sub-values 3101202-3101208 are consecutive, and the first is the
            /// parent 2101202 with its leading digit changed.
            /// </summary>
            RiChangFuBenChaoPiao            = 3101202,
            RiChangFuBenJingYan             = 3101203,
            RiChangFuBenZhanJi              = 3101204,
            RiChangFuBenJingMiLingJian      = 3101205,
            RiChangFuBenYouSeJinShu         = 3101206,
            RiChangFuBenShuoMingShu         = 3101207,
            RiChangFuBenXiYouGangCai        = 3101208,
            // 多人副本 按钮红点
            DuoRenFuBen                     = 3101209,
            // 回收一级界面
            TankHuiShou                     = 2113000,
            /// <summary>
            /// Together with TankHuiShou above, these fill 2113000-2113006 with no gaps.
            /// </summary>
            BuJianShou                      = 2113001,
            MingJiangShou                   = 2113002,
            TuZhiShou                       = 2113003,
            ChengYuanShou                   = 2113004,
            PeiJianHeCheng                  = 2113005,
            TeJiHuiShou                     = 2113006,
            // 好友
            HaoYou                          = 2114002,
            /// <summary>
            /// Declared in reverse numeric order, 3114003 before 3114002. This is harmless, because
            /// only the explicit values count.
            /// </summary>
            HaoYouRequest                   = 3114003,
            HaoYouZengSongNaiLi             = 3114002,
            // 排行榜
            RankingList                     = 2114000,
            // 试战岩洞 按钮红点
            ShiZhanYanXi                    = 2101102,
            /// <summary>
            /// The two ShiZhanYanXi sub-values are also reversed, 3101103 before 3101102, and the
            /// second equals the parent 2101102 with its leading digit changed.
            /// </summary>
            ShiZhanYanXiRemainChuZhengTimes = 3101103,
            ShiZhanYanXiCanSaoDang          = 3101102,
            // 坦克库 备战区1重锦槽位红点
            TankArrayKong1ZhuanJing         = 2009,
            // 自动选择换坦克红点
            DaShiTankArrayKong1             = 3016,
            /// <summary>
            /// Kong1 to Kong6 are consecutive from 3016, so slot n is 3016 + (n - 1). For example,
            /// slot 4 is 3016 + 3 = 3019, which is DaShiTankArrayKong4.
            /// </summary>
            DaShiTankArrayKong2             = 3017,
            DaShiTankArrayKong3             = 3018,
            DaShiTankArrayKong4             = 3019,
            DaShiTankArrayKong5             = 3020,
            DaShiTankArrayKong6             = 3021,
            // 福利界面 tab
            DengJiLiBao                     = 3112000,
            /// <summary>
            /// The tab values run 3112000-3112015, but no member takes 3112007; FuLiFangSong is
            /// 1121 instead.
            /// </summary>
            BuJi                            = 3112001,
            MeiRiQianDao                    = 3112002,
            WuWanJinTiao                    = 3112003,
            ZhaoXianNaShi                   = 3112004,
            /// <summary>
            /// Only YueKa1 has a Toggle member with the same last digits, YueKaToggle 2112005, and
            /// no member is 2112006. JiFenZhuanPan2 and YunYouShangRen2 likewise have no 2112xxx
            /// partner.
            /// </summary>
            YueKa1                          = 3112005,
            YueKa2                          = 3112006,
            FuLiFangSong                    = 1121,
            JiFenZhuanPan1                  = 3112008,
            JiFenZhuanPan2                  = 3112009,
            XianShiZhuanHuan                = 3112010,
            ChengZhangJiJin                 = 3112011,
            QuanMingFuLi                    = 3112012,
            FenXiangYouLi                   = 3112013,
            ShouChongDaLiBao                = 3112014,
            HaoHuaQianDao                   = 3112015,
            // 限时神装界面
            XianShiShenZhuangMain           = 1122,
            /// <summary>
            /// These two use the 2112xxx band, 2112016 and 2112017, while the neighbouring tab
            /// values use 3112xxx.
            /// </summary>
            XianShiShenZhuang1              = 2112016,
            XianShiShenZhuang2              = 2112017,
            // 幸运女神界面
            XingYunNvShenMain               = 1123,
            DanChongHuiKui                  = 3112018,
            XianShiZheKou                   = 3112019,
            YunYouShangRen1                 = 3112020,
            YunYouShangRen2                 = 3112021,
            LianChongHaoLi                  = 3112022,
            JiFenDuiHuan                    = 3112023,
            /// <summary>
            /// No member takes 3112024, while XingYunNvShenToggle takes 2112024.
            /// </summary>
            ZhouJiJin                       = 3112025,
            ChongZhiFangSong                = 3112026,
            VipFuLiEveryDay                 = 3112027, // vip每日界面
            VipFuLiWeekly                   = 3112028, // vip每周界面
            TuanXiao                        = 3112029, // 团宵活动界面
            // 福利红点一级界面页签
            DengJiLiBaoToggle               = 2112000,
            /// <summary>
            /// Each Toggle value is its tab's 3112xxx value with the leading 3 replaced by 2, e.g.
            /// BuJi 3112001 and BuJiToggle 2112001.
            /// </summary>
            BuJiToggle                      = 2112001,
            MeiRiQianDaoToggle              = 2112002,
            WuWanJinTiaoToggle              = 2112003,
            ZhaoXianNaShiToggle             = 2112004,
            YueKaToggle                     = 2112005,
            FuLiFangSongToggle              = 2112007,
            JiFenZhuanPanToggle             = 2112008,
            XianShiZhuanHuanToggle          = 2112010,
            ChengZhangJiJinToggle           = 2112011,
            QuanMingFuLiToggle              = 2112012,
            FenXiangYouLiToggle             = 2112013,
            ShouChongDaLiBaoToggle          = 2112014,
            HaoHuaQianDaoToggle             = 2112015,
            DanChongHuiKuiToggle            = 2112018,
            XianShiZheKouToggle             = 2112019,
            YunYouShangRenToggle            = 2112020,
            LianChongHaoLiToggle            = 2112022,
            JiFenDuiHuanToggle              = 2112023,
            XingYunNvShenToggle             = 2112024,
            ZhouJiJinToggle                 = 2112025,
            ChongZhiFangSongToggle          = 2112026,
            /// <summary>
            /// Matches VipFuLiEveryDay 3112027 by the same rule, though the two names are cased
            /// differently.
            /// </summary>
            VIPFuLi                         = 2112027,
            JunBeiJingSaiToggle             = 2112028, // 军备竞赛界面
            // 商店红点
            ShopShenMi                      = 2115007,
            ShopTeJi                        = 2115008,
            /// <summary>
            /// The TeJi values mirror the ChengYuan ones: 32101 beside 32001, 43001 beside 42001,
            /// and a run of four, 51001-51004, against 50001-50003.
            /// </summary>
            ZhenRong1TeJiBtn                = 32101,
            ZhenRong1TeJi1                  = 43001,
            ZhenRong1TeJi1ZhuangBei         = 51001,
            ZhenRong1TeJi1Change            = 51002,
            ZhenRong1TeJi1ShengJi           = 51003,
            ZhenRong1TeJi1JinJie            = 51004,
            // 反击战
            FanJiZhan                       = 2101106,

            // 世界坦克大赛
            RongYaoBeiSai                   = 1180,
            /// <summary>
            /// RongYaoBeiSai 1180 and this 2118001 reuse the JiaLiNing values, so Enum.ToString on
            /// either number may return either name, and parsing either name yields the same value.
            /// </summary>
            RongYaoBeiSaiReward             = 2118001, // 领取本周奖励
            RongYaoBeiSaiJingCaiTimes       = 2118002, // 竞猜次数

            /// <summary>
            /// RongYaoKuaFuSai 1181 and RongYaoKuaFuSaiMoBai 1182 sit directly after 1180. The
            /// reward value 2118101 keeps the 2118 prefix followed by 101.
            /// </summary>
            RongYaoKuaFuSai                 = 1181,
            RongYaoKuaFuSaiReward           = 2118101, // 领取本周奖励

            RongYaoKuaFuSaiMoBai            = 1182,

            /// <summary>
            /// Last member, with no trailing comma, so adding a member after it needs one.
            /// </summary>
            BossMaQiNuo = 2119001
        }
    }
}
