/*
 * Defines the UI identifiers, a table binding some of them to view classes, and a lazily built
 * reverse lookup from view class to identifier. NameDefineDict is filled by its static initializer
 * and is the only source for TypeNameDict, which is built on first read and reused afterwards.
 * Name values are implicit, counting from 0 in declaration order. A Name without a table entry has
 * no view class and no reverse mapping.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bribevex.Context.Game.Player;
using com.bribevex.Common;
using com.bribevex.Context.Game.Login;
using com.bribevex.Context.Game.RedPacket;
using com.bribevex.Context.Game.Scene;
using com.bribevex.Context.Game.Tower;
using com.bribevex.Activity;
using com.bribevex.Context.Game.Activity;

namespace com.bribevex.Context.UI
{
    public static class UIDefine
    {
        /// <summary>
        /// Null until TypeNameDict is first read; after that it holds the built reverse map.
        /// </summary>
        private static IDictionary<Type,Name> s_typeNameDict;

        public static IDictionary<Type, Name> TypeNameDict
        {
            get
            {
                // Later reads return the cached map, so changes made to NameDefineDict after the
                // first read are not reflected.
                if (null != s_typeNameDict)
                {
                    return s_typeNameDict;
                }

                s_typeNameDict = new Dictionary<Type, Name>();

                foreach (var pair in NameDefineDict)
                {
                    // When two names are bound to the same view class, the one enumerated first
                    // wins. The later one is logged by type and skipped, so Add never throws on a
                    // duplicate key.
                    if (s_typeNameDict.ContainsKey(pair.Value.Key))
                    {
                        LogManager.LogError(pair.Value.Key);
                        continue;
                    }
                    
                    // Reverses the pair: the view class (Value.Key) becomes the key and the Name
                    // the value, while the GameObject half is ignored.
                    s_typeNameDict.Add(pair.Value.Key, pair.Key);
                }

                return s_typeNameDict;
            }
        }

        /// <summary>
        /// Members have no explicit values, so BeginnerGuide is 0 and each following member adds 1;
        /// Login is currently 6. Inserting or reordering members shifts every later value.
        /// </summary>
        public enum Name : int
        {
            BeginnerGuide,

            CreateHuman,

            HallMain,

            AntiAddiction,

            RealNameAuthentication,
            
            LanguageSwitch,

            Login,

            LoginChooseServer,

            MessageBox,

            MessageBox1,

            MessageBox2,

            MessageBox3,

            MessageTextBox,

            MessageBoxBuy,

            MessageBoxConnection,

            SceneLoading,

            RedPacketMain,

            SevenDaySign,

            GetRedCoin,

            TiXian,

            RedPackRecord,

            TiXianDes,

            Wallet,

            Plan,

            Work,
            
            /// <summary>
            /// End is an ordinary member, not a count or sentinel, and more members follow it.
            /// </summary>
            End,

            GetPaperCoin,

            GetCoinReward,

            ChangeSkin,

            ReStart,

            TowerMain,
            
            NewerAwardRecord,
            
            /// <summary>
            /// Bound to NewerAwardUIView, whose name does not follow the Name plus UIView pattern
            /// of the other entries.
            /// </summary>
            NewerAwardMain,

            ServerGift,

            ChipMain,

            MoneyMain,

            Setting,

            Guide,

            ClaimItem,

            TurnTable,

            MoreGold,

            GetRedPacket,

            /// <summary>
            /// EditorBuilder, BeginnerGuide, CreateHuman, HallMain, LanguageSwitch and
            /// LoginChooseServer have no NameDefineDict entries.
            /// </summary>
            EditorBuilder,

            // The seven below are named by UIView.CanBackOpenTo only.
            RectangleJewel,

            /// <summary>
            /// Like the rest of this run, TankReplace has no NameDefineDict entry, so it has no
            /// view class or reverse mapping.
            /// </summary>
            TankReplace,

            StairJourney,

            Boss,

            GuideTitle,

            MingJiang,

            NvShen,
        }

        /// <summary>
        /// Explicit 0 and 1; UIConfig.UIData.Type parses OpenOptionString into this enum.
        /// </summary>
        public enum OpenType
        {
            FullScreen  = 0,
            PopUp       = 1
        }

        /// <summary>
        /// Each value pairs a view class with a GameObject, and that GameObject is null in every
        /// entry. readonly fixes only the field's reference; the dictionary itself can still be
        /// changed.
        /// </summary>
        public static readonly IDictionary<Name, KeyValuePair<Type, GameObject>> NameDefineDict = new Dictionary<Name, KeyValuePair<Type, GameObject>>
        {
            {Name.AntiAddiction, new KeyValuePair<Type, GameObject>(typeof(AntiAddictionUIView), null)},
            {Name.RealNameAuthentication, new KeyValuePair<Type, GameObject>(typeof(RealNameAuthenticationUIView), null)},

            {Name.Login, new KeyValuePair<Type, GameObject>(typeof(LoginUIView), null)},
            {Name.MessageBox, new KeyValuePair<Type, GameObject>(typeof(MessageBoxUIView), null)},
            {Name.MessageBox1, new KeyValuePair<Type, GameObject>(typeof(MessageBox1UIView), null)},
            {Name.MessageBox2, new KeyValuePair<Type, GameObject>(typeof(MessageBox2UIView), null)},
            {Name.MessageBox3, new KeyValuePair<Type, GameObject>(typeof(MessageBox3UIView), null)},
            {Name.MessageTextBox, new KeyValuePair<Type, GameObject>(typeof(MessageTextBoxUIView), null)},
            {Name.MessageBoxBuy, new KeyValuePair<Type, GameObject>(typeof(MessageBoxBuyUIView), null)},
            {Name.MessageBoxConnection, new KeyValuePair<Type, GameObject>(typeof(MessageBoxConnectionUIView), null)},
            {Name.SceneLoading, new KeyValuePair<Type, GameObject>(typeof(SceneLoadingUIView), null)},
            {Name.RedPacketMain, new KeyValuePair<Type, GameObject>(typeof(RedPacketMainUIView), null)},
            {Name.SevenDaySign, new KeyValuePair<Type, GameObject>(typeof(SevenDaySignUIView), null)},
            {Name.GetRedCoin, new KeyValuePair<Type, GameObject>(typeof(GetRedCoinUIView), null)},
            {Name.TiXian, new KeyValuePair<Type, GameObject>(typeof(TiXianUIView), null)},
            {Name.RedPackRecord, new KeyValuePair<Type, GameObject>(typeof(RedPackRecordUIView), null)},
            {Name.TiXianDes, new KeyValuePair<Type, GameObject>(typeof(TiXianDesUIView), null)},
            {Name.Wallet, new KeyValuePair<Type, GameObject>(typeof(WalletUIView), null)},
            {Name.Plan, new KeyValuePair<Type, GameObject>(typeof(PlanUIView), null)},
            {Name.Work, new KeyValuePair<Type, GameObject>(typeof(WorkUIView), null)},
            {Name.End, new KeyValuePair<Type, GameObject>(typeof(EndUIView), null)},
            {Name.GetPaperCoin, new KeyValuePair<Type, GameObject>(typeof(GetPaperCoinUIView), null)},
            {Name.GetCoinReward, new KeyValuePair<Type, GameObject>(typeof(GetCoinRewardUIView), null)},
            {Name.ChangeSkin, new KeyValuePair<Type, GameObject>(typeof(ChangeSkinUIView), null)},
            {Name.ReStart, new KeyValuePair<Type, GameObject>(typeof(ReStartUIView), null)},
            {Name.TowerMain, new KeyValuePair<Type, GameObject>(typeof(TowerMainUIView), null)},
            {Name.NewerAwardRecord, new KeyValuePair<Type, GameObject>(typeof(NewerAwardRecordUIView), null)},
            {Name.NewerAwardMain, new KeyValuePair<Type, GameObject>(typeof(NewerAwardUIView), null)},
            {Name.ServerGift, new KeyValuePair<Type, GameObject>(typeof(ServerGiftUIView), null)},
            {Name.ChipMain, new KeyValuePair<Type, GameObject>(typeof(ChipMainUIView), null)},
            {Name.MoneyMain, new KeyValuePair<Type, GameObject>(typeof(MoneyMainUIView), null)},
            {Name.Setting, new KeyValuePair<Type, GameObject>(typeof(SettingUIView), null)},
            {Name.Guide, new KeyValuePair<Type, GameObject>(typeof(GuideUIView), null)},
            {Name.ClaimItem, new KeyValuePair<Type, GameObject>(typeof(ClaimItemUIView), null)},
            {Name.TurnTable, new KeyValuePair<Type, GameObject>(typeof(TurnTableUIView), null)},
            {Name.GetRedPacket, new KeyValuePair<Type, GameObject>(typeof(GetRedPacketUIView), null)},
            {Name.MoreGold, new KeyValuePair<Type, GameObject>(typeof(MoreGoldUIView), null)},
        };
    }
}
