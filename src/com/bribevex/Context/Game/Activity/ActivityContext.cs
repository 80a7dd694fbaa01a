/*
 * Wires the activity feature into StrangeIoC. ActivityRoot builds an ActivityContext in Awake, and
 * its MapBindings registers the ActivitySignalManager and ActivityModel singletons together with
 * ActivityStartCommand, then binds five UI view and mediator pairs. Commands, mediators and views
 * derive from the abstract bases here to receive the model and signal manager by injection, and
 * message-handling commands also receive the message payload. ActivitySignalManager groups the
 * signals that views dispatch and listen to, some of which carry typed arguments.
 */
using com.bribevex.Activity;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using strange.extensions.signal.impl;
using UnityEngine;

namespace com.bribevex.Context.Game.Activity
{

    public class ActivityContext : SignalMVCSContext<ActivityStartSignal>
    {

        public ActivityContext(MonoBehaviour view) : base(view)
        {
        }


        protected override void MapBindings()
        {
            // The existing singleton instances are handed over rather than newly created objects.
            MapBindings<ActivitySignalManager, ActivityModel, ActivityStartCommand>(Singleton<ActivitySignalManager>.Instance, Singleton<ActivityModel>.Instance);

            // Each line links a view type to the mediator type bound for it.
            BindUIView<ChipMainUIView, ChipMainUIMediator>();
            BindUIView<NewerAwardRecordUIView, NewerAwardRecordUIMediator>();
            BindUIView<NewerAwardUIView, NewerAwardUIMediator>();
            BindUIView<ServerGiftUIView, ServerGiftUIMediator>();
            BindUIView<MoneyMainUIView, MoneyMainUIMediator>();


        }




    }


    public class ActivityRoot : ContextRoot<ActivityRoot, ActivityContext>
    {
        private void Awake()
        {
            // The context is created in Awake, so it exists before Start runs on this object.
            Context = new ActivityContext(this);
        }
    }

    public class ActivityStartCommand : CommandBase
    {
        public override void Execute()
        {

        }
    }

    public abstract class ActivityBaseCommand : CommandBase
    {
        [Inject]
        public ActivityModel Model
        {
            get;
            set;
        }

        [Inject]
        public ActivitySignalManager SignalManager
        {
            get;
            set;
        }

        /// <summary>
        /// Only commands receive the service, not the mediator and view bases below.
        /// </summary>
        [Inject]
        public IGSService Service
        {
            get;
            set;
        }
    }

    public abstract class ActivityBaseMessageHandleCommand : ActivityBaseCommand, IMessageHandleCommand
    {
        [Inject]
        public object MessageContent
        {
            get;
            set;
        }
    }

    public class ActivityStartSignal : Signal { }

}

namespace com.bribevex.Context.Game.Activity
{
    public class ActivitySignalManager : Singleton<ActivitySignalManager>
    {

        /// <summary>
        /// These fields are readonly and created with the singleton, so the signal objects
        /// listeners attach to are never replaced.
        /// </summary>
        public readonly CommandManager CommandSignalManager = new CommandManager();
        public readonly ViewManager ViewSignalManager = new ViewManager();
        public readonly ServiceManager ServiceSignalManager = new ServiceManager();


        public class CommandManager
        {

        }

        public class ViewManager
        {
            public readonly Signal InitActivityIconSignal = new Signal();
            public readonly Signal<System.Type> RefreshRedDotSignal = new Signal<System.Type>();
            public readonly Signal NewerAwardSignal = new Signal();
            public readonly Signal<int> RefreshChipDailySignSignal = new Signal<int>();
            /// <summary>
            /// Passes a GCPhoneDraw value to its listeners.
            /// </summary>
            public readonly Signal<GCPhoneDraw> StartChipTurnSignal = new Signal<GCPhoneDraw>();
            public readonly Signal ServerGiftIconSignal = new Signal();

            /// <summary>
            /// These OneDraw signals are the ones OneDrawPlayPai dispatches.
            /// </summary>
            public readonly Signal OneDrawSetPaiSignal = new Signal();
            public readonly Signal OneDrawOpenPaiSignal = new Signal();

            public readonly Signal MoneyRefreshSignal = new Signal();
            public readonly Signal OneDrawPlayPaiSignal = new Signal();


            public readonly Signal RefreshPhoneChipIconSignal = new Signal();

            public readonly Signal<float> RedPacketRefreshSignal = new Signal<float>();

            public readonly Signal VideoRedpacketSignal = new Signal();
            public readonly Signal LevelRedpacketSignal = new Signal();
            public readonly Signal TurntableRedpacketSignal = new Signal();

            public readonly Signal<float> PassLevelRedpacketSignal = new Signal<float>();

        }

        public class ServiceManager
        {

        }

    }
    /// <summary>
    /// Mediators and views get the same model and signal manager injection as commands.
    /// </summary>
    public abstract class ActivityBaseUIMediator : UIMediator
    {
        [Inject]
        public ActivityModel Model
        {
            get;
            set;
        }

        [Inject]
        public ActivitySignalManager SignalManager
        {
            get;
            set;
        }
    }

    public abstract class ActivityBaseUIView : UIView
    {
        [Inject]
        public ActivityModel Model
        {
            get;
            set;
        }

        [Inject]
        public ActivitySignalManager SignalManager
        {
            get;
            set;
        }
    }
}
