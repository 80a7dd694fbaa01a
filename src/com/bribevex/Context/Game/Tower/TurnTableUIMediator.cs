/*
 * Mediator for the turntable view. On registration it subscribes OnClick to the view's click
 * signal and sets an empty event-trigger map before base registration. On removal it runs the base
 * cleanup, then unsubscribes and drops the map.
 */
using com.bribevex.Common;
using com.bribevex.Context;
using com.bribevex.Context.Game.Activity;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.Context.Game.Tower
{
    public class TurnTableUIMediator : TowerBaseUIMediator
    {
        [Inject]
        public TurnTableUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);

            ViewEventTriggerActions = new Dictionary<SDK.UI.EventTriggerListener, Action>();

            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);

            ViewEventTriggerActions = null;
        }
    

    }
}
