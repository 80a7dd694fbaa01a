using com.bribevex.Common;
using strange.extensions.signal.impl;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// The UI signals; UIContext binds each to its command, so dispatch through these instances.
    /// </summary>
    public class UISignalManager : Singleton<UISignalManager>
    {
        public readonly Signal<OpenUICommand.CommandParam> OpenUISignal = new Signal<OpenUICommand.CommandParam>();
        public readonly Signal<UIDefine.Name> CloseUISignal = new Signal<UIDefine.Name>();

        /// <summary>
        /// Opens again the last full screen of the back stack (with its popups), else the name
        /// given when it is a valid one.
        /// </summary>
        public readonly Signal<UIDefine.Name> BackOpenFormerUIsSignal = new Signal<UIDefine.Name>();
        public readonly Signal CloseAllUIBeforeChangeSceneSignal = new Signal();
        public readonly Signal<string> ShowPromptSignal = new Signal<string>();
        public readonly Signal<OpenMessageBoxCommand.CommandParam> OpenMessageBoxSignal = new Signal<OpenMessageBoxCommand.CommandParam>();
        public readonly Signal<bool, SpriteId> ShowOrHideSceneBackgroundSignal = new Signal<bool, SpriteId>();
    }
}
