/*
 * Sets up the UI context. It binds the shared signal manager and model, the six message box views
 * and the tips box to their mediators, and each UI signal to the command it runs. It then
 * dispatches the start signal.
 */
using com.bribevex.Common;
using strange.extensions.context.api;
using UnityEngine;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Binds the UI signals to their commands and the UI context's own views to their mediators.
    /// </summary>
    public class UIContext : SignalMVCSContext<UIStartSignal>
    {
        public UIContext(MonoBehaviour view) : base(view)
        {
        }

        public override IContext Start()
        {
            base.Start();
            // The dispatch comes after base.Start, which maps the bindings, so UIStartSignal is
            // already bound to UIStartCommand.
            InjectionBinder.GetInstance<UIStartSignal>().Dispatch();
            return this;
        }

        protected override void MapBindings()
        {
            UISignalManager signalManager = Singleton<UISignalManager>.Instance;
            MapBindings<UISignalManager, UIModel, UIStartCommand>(signalManager, Singleton<UIModel>.Instance);

            // The message box types share one mediator, because each is a MessageBoxUIView with
            // the same Confirm and Cancel buttons.
            BindUIView<MessageBoxUIView, MessageBoxUIMediator>();
            BindUIView<MessageBox1UIView, MessageBoxUIMediator>();
            BindUIView<MessageBox2UIView, MessageBoxUIMediator>();
            BindUIView<MessageBox3UIView, MessageBoxUIMediator>();
            BindUIView<MessageBoxBuyUIView, MessageBoxUIMediator>();
            BindUIView<MessageBoxConnectionUIView, MessageBoxUIMediator>();
            BindUIView<MessageTextBoxUIView, MessageTextBoxUIMediator>();

            // A Dispatch on the shared signal manager runs the bound command with the dispatched
            // value injected. For example, CloseUISignal's name goes into CloseUICommand.UIName.
            CommandBinder.Bind(signalManager.OpenUISignal).To<OpenUICommand>();
            CommandBinder.Bind(signalManager.CloseUISignal).To<CloseUICommand>();
            CommandBinder.Bind(signalManager.BackOpenFormerUIsSignal).To<BackOpenFormerUIsCommand>();
            CommandBinder.Bind(signalManager.CloseAllUIBeforeChangeSceneSignal).To<CloseAllUIBeforeChangeSceneCommand>();
            CommandBinder.Bind(signalManager.ShowPromptSignal).To<ShowPromptCommand>();
            CommandBinder.Bind(signalManager.OpenMessageBoxSignal).To<OpenMessageBoxCommand>();
            CommandBinder.Bind(signalManager.ShowOrHideSceneBackgroundSignal).To<ShowOrHideSceneBackgroundCommand>();
        }
    }
}
