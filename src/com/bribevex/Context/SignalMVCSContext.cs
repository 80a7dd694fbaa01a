using com.bribevex.Context.Game;
using com.bribevex.Context.Game.IFix.Service.IGS;
using strange.extensions.context.impl;
using UnityEngine;

namespace com.bribevex.Context
{
    /// <summary>
    /// MVCS context whose commands are bound to signals. It maps its bindings and starts as soon
    /// as it is made; subclasses override MapBindings and use the helpers below.
    /// </summary>
    public class SignalMVCSContext<TStartSignal> : MVCSContext
    {
        public SignalMVCSContext(MonoBehaviour view) : base(view)
        {
        }

        /// <summary>
        /// Binds the context's signal manager and model to the given instances, so injection and
        /// Singleton access share them, gives commands the game server service, and binds the
        /// start signal to the start command.
        /// </summary>
        protected void MapBindings<TSignalMgr, TModel, TStartCmd>(TSignalMgr signalManager, TModel model)
        {
            InjectionBinder.Bind<TSignalMgr>().ToValue(signalManager);
            InjectionBinder.Bind<TModel>().ToValue(model);
            InjectionBinder.Bind<IGSService>().To<GSService>().ToSingleton();
            CommandBinder.Bind<TStartSignal>().To<TStartCmd>();
        }

        /// <summary>
        /// A view of this type gets a TMediator from this context when it registers.
        /// </summary>
        protected void BindUIView<TView, TMediator>()
        {
            MediationBinder.Bind<TView>().To<TMediator>();
        }
    }
}
