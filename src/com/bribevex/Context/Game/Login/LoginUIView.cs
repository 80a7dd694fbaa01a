using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Login
{
    /// <summary>
    /// The sign-in screen (UIDefine.Name.Login) shown while the WeChat sign-in runs; it has no
    /// controls of its own.
    /// </summary>
    public class LoginUIView : UIView
    {
    }
}
