/*
 * Shows a scrolling box of text lines whose content comes from a localized string chosen by the
 * message kind. InitAfterShow reads the kind from show parameter 0 and passes it to SetText.
 * SetText maps the kind to a language id through LanguageIds, splits the localized content on '|',
 * and writes one piece into each WarningTipText object in order. Text objects left without a piece
 * are hidden, and the children of Content are then re-stacked vertically.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK;
namespace com.bribevex.Context.UI
{
    public class MessageTextBoxUIView : UIBaseUIView
    {
        public enum MessageTextBoxType
        {
            CenterCity,
            Warning,
            MingJiang_Warning,
            ZhuangJiaConster_Warning,
            BossMaQiNuo_Warning,
            TankZhiHuan,
            NvShen,
            JiFenDuiHuan,
            World,
            YuanShuai,
            ZhenYing,
            TeJiZhiHuan,
            FanJiZhan,
            BeiSai,
            KuaFuSai,
            ZhanDiRanking,
            TuanXiao,
            JiaLiNingGuiZeShuoMing,
            JiaLiNingChanLiangAdd,
            BattlefieldAdviser,
            QuartetForHegemony //四国争霸
        }

        /// <summary>
        /// Several kinds map to the same id and so show the same text. A kind missing from this
        /// table makes SetText log an error and return without changing any text.
        /// </summary>
        public static Dictionary<MessageTextBoxType, int> LanguageIds = new Dictionary<MessageTextBoxType, int>()
        {
            {MessageTextBoxType.CenterCity, 44025},
            {MessageTextBoxType.Warning, 44007},
            {MessageTextBoxType.MingJiang_Warning, 44008},
            {MessageTextBoxType.ZhuangJiaConster_Warning, 44010},
            {MessageTextBoxType.BossMaQiNuo_Warning, 44009},
            {MessageTextBoxType.TankZhiHuan, 44011},
            {MessageTextBoxType.NvShen, 44015},
            {MessageTextBoxType.JiFenDuiHuan, 44012},
            {MessageTextBoxType.World, 44013},
            {MessageTextBoxType.YuanShuai, 44025},
            {MessageTextBoxType.ZhenYing, 44025},
            {MessageTextBoxType.TeJiZhiHuan, 44017},
            {MessageTextBoxType.FanJiZhan, 44022},
            {MessageTextBoxType.BeiSai, 44018},
            {MessageTextBoxType.KuaFuSai, 44019},
            {MessageTextBoxType.ZhanDiRanking, 44023},
            {MessageTextBoxType.TuanXiao, 44024},
            {MessageTextBoxType.JiaLiNingGuiZeShuoMing, 44026},
            {MessageTextBoxType.JiaLiNingChanLiangAdd, 44027},
            {MessageTextBoxType.BattlefieldAdviser, 44028},
            {MessageTextBoxType.QuartetForHegemony, 44033}
        };
        [AutoUIInject]
        public SDK.UI.EventTriggerListener Quit;
        [AutoUIInject("Panel/Scroll View/Viewport/Content")]
        public RectTransform Content;
        /// <summary>
        /// The length of this array caps how many lines one message can show; any '|' pieces beyond
        /// it are dropped.
        /// </summary>
        [AutoUIInject("Panel/Scroll View/Viewport/Content/WarningTipText?", 0, 2)]
        public Text[] WarningTipTexts;
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            // Falls back to Warning when no parameter exists at index 0. A parameter of another
            // type fails the cast inside GetParam.
            MessageTextBoxType type = ShowParams.GetParam(0, MessageTextBoxType.Warning);
            SetText(type);
        }
        public void SetText(MessageTextBoxType type)
        {
            if (!LanguageIds.ContainsKey(type))
            {
                LogManager.LogError("LanguageIds not type: ", type, "  please add!!");
                return;
            }
            int languageId = LanguageIds[type];
            // Example: content "A|B" with three text objects puts A and B in objects 0 and 1 and
            // hides object 2.
            var strings = LanguageManager.ToContent(languageId).Split('|');
            for (int i = 0; i < WarningTipTexts.Length; i++)
            {
                if (i < strings.Length)
                {
                    LanguageManager.SetText(WarningTipTexts[i], strings[i]);
                }
                WarningTipTexts[i].gameObject.SetActiveSilent(i < strings.Length);
            }
            // Runs after the loop, so the sort sees the final active state of every line.
            RectTransformHelper.SortChildrenPositionVertically(Content);
        }
    }


}
