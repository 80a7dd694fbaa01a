/*
 * Abstract bases for Tower commands. Each gets TowerModel, TowerSignalManager and IGSService
 * through [Inject]. The message-handling variant also receives the incoming message body as an
 * untyped object, which a subclass must cast to its own message type.
 */
using com.bribevex.Common;
using com.bribevex.Context.Game.IFix.Service.IGS;
using strange.extensions.command.impl;
using strange.extensions.mediation.impl;
using UnityEngine.EventSystems;

namespace com.bribevex.Context.Game.Tower
{
    public abstract class TowerBaseCommand : CommandBase
    {
        [Inject]
        public TowerModel Model { get; set; }
        [Inject]
        public TowerSignalManager SignalManager { get; set; }

        [Inject]
        public IGSService Service { get; set; }
    }

    public abstract class TowerBaseMessageHandleCommand : TowerBaseCommand, IMessageHandleCommand
    {
        [Inject]
        public object MessageContent { get; set; }
    }
}
