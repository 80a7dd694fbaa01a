using com.bribevex.Common;
using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game.Login
{
    /// <summary>
    /// The login signals the channel SDK answers dispatch.
    /// </summary>
    public class LoginSignalManager : Singleton<LoginSignalManager>
    {
        public readonly CommandManager CommandSignalManager = new CommandManager();

        public class CommandManager
        {
            /// <summary>
            /// The channel account has signed in (AllIOSSDKCallBack passes false).
            /// </summary>
            public readonly Signal<bool> LoginEnterSignal = new Signal<bool>();
            /// <summary>
            /// The channel account has signed out.
            /// </summary>
            public readonly Signal ReloginSignal = new Signal();
        }
    }
}
