/*
 * Connects the red-packet main panel view to the rest of the game. OnRegister subscribes the
 * view's click signal and forwards two global view signals straight to view handlers. It then maps
 * each panel button to an action that mostly plays a sound before calling the matching view
 * method. OnRemove calls the base first, then drops the same subscriptions and clears the map.
 */
using System.Collections.Generic;
using com.bribevex.SDK;
using UnityEngine;
using com.bribevex.SDK.UI;
using com.bribevex.Common;
using System;
using LitJson;
using com.bribevex.SDK.RedPacket;


namespace com.bribevex.Context.Game.RedPacket
{
    public class RedPacketMainUIMediator : RedPacketBaseUIMediator
    {
        [Inject]
        public RedPacketMainUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            // Method groups on the same View instance compare equal, so the RemoveListener calls
            // in OnRemove undo these.
            SignalManager.ViewSignalManager.RedPacketOpenHaveOpenPanelSignal.AddListener(View.ShowHaveOpen);
            SignalManager.ViewSignalManager.RedPacketReceiveSubResultSignal.AddListener(View.ReceiveSubResult);

            // The collection initializer calls Add, so two entries with the same listener would
            // throw; each button field must hold a distinct listener. The first three entries call
            // view methods directly, with no sound played from here.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
                //关闭按钮
                { View.CloseWaitOpen, View.CloseRedEnvelope},
                { View.WaitOpenBtn, View.WaitOpenEvent},
                { View.OpenRed, View.OpenRedEvent},
                {
                    View.OpenedGetCash, () =>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        View.OpenCashView();
                    }
                },
                {
                    View.OpenedCloseBtn, () =>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
                        View.CloseRedEnvelope();
                    }
                },
                {
                    View.OpenedGetCashRecord, () =>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        View.OpenCashRecord();
                    }
                },
                {
                    View.SubFillInfo, () =>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        View.OnSubInfoHandle();
                    }
                },
                {
                    View.FillInfoClose, () =>
                    {
                        // The fill-info, submitted-info and record panels all close through
                        // CloseInfo, each after the close sound.
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
                        View.CloseInfo();
                    }
                },
                {
                    View.SubInfoClose, () =>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
                        View.CloseInfo();
                    }
                },
                {
                    View.RecordInfoClose, () =>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
                        View.CloseInfo();
                    }
                },
                {
                    View.TipClose, () =>
                    {
                        // This close plays the button sound rather than the close sound.
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        View.CloseCashTips();
                    }
                },
            };
            // Called after the map is built, so its entries already exist when the base
            // registration runs.
            base.OnRegister();
        }
        public override void OnRemove()
        {
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            SignalManager.ViewSignalManager.RedPacketOpenHaveOpenPanelSignal.RemoveListener(View.ShowHaveOpen);
            SignalManager.ViewSignalManager.RedPacketReceiveSubResultSignal.RemoveListener(View.ReceiveSubResult);

            // Clearing the map releases the closures, which capture this mediator and its View.
            ViewEventTriggerActions = null;
        }
    }
}
