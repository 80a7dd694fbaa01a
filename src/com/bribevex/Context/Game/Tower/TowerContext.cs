/*
 * Builds the Tower context, which is started by TowerStartSignal. It binds the singleton signal
 * manager and the singleton model together with the start command. It then pairs every panel view
 * type in this context with its mediator type.
 */
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.Context.Game.Tower
{
    public class TowerContext : SignalMVCSContext<TowerStartSignal>
    {
        public TowerContext(MonoBehaviour view) : base(view)
        {
        }

        /// <summary>
        /// The signal manager and model are handed over as their existing singleton instances
        /// rather than as types, so code outside the context reaches the same objects.
        /// </summary>
        protected override void MapBindings()
        {
            //映射信号、模型和命令
            MapBindings<TowerSignalManager, TowerModel, TowerStartCommand>(Singleton<TowerSignalManager>.Instance, Singleton<TowerModel>.Instance);

            //映射界面Mediator
            BindUIView<TowerMainUIView, TowerMainUIMediator>();
            // Each line pairs one view type with its mediator type, and a new panel for this
            // context needs its own line here.
            BindUIView<SettingUIView, SettingUIMediator>();
            BindUIView<GuideUIView, GuideUIMediator>();
            BindUIView<ClaimItemUIView, ClaimItemUIMediator>();
            BindUIView<TurnTableUIView, TurnTableUIMediator>();
            BindUIView<GetRedPacketUIView, GetRedPacketUIMediator>();
            BindUIView<MoreGoldUIView, MoreGoldUIMediator>();
            BindUIView<SevenDaySignUIView, SevenDaySignUIMediator>();
            BindUIView<GetRedCoinUIView, GetRedCoinUIMediator>();
            BindUIView<TiXianUIView, TiXianUIMediator>();
            BindUIView<RedPackRecordUIView, RedPackRecordUIMediator>();
            BindUIView<TiXianDesUIView, TiXianDesUIMediator>();
            BindUIView<WalletUIView, WalletUIMediator>();
            BindUIView<PlanUIView, PlanUIMediator>();
            BindUIView<WorkUIView, WorkUIMediator>();
            BindUIView<EndUIView, EndUIMediator>();
            BindUIView<GetPaperCoinUIView, GetPaperCoinUIMediator>();
            BindUIView<GetCoinRewardUIView, GetCoinRewardUIMediator>();
            BindUIView<ChangeSkinUIView, ChangeSkinUIMediator>();
            BindUIView<ReStartUIView, ReStartUIMediator>();
        }
    }
}
