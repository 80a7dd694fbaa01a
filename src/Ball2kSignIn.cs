using strange.extensions.context.api;
using strange.extensions.context.impl;

// The start's sign-in to the Ball2k server (nothing else sends CsAccountSignInSocial): this
// device's id (kept in PlayerPrefs) is the social account, so the same device keeps its server
// account. The reply's token opens every other Ball2k request.
public static class Ball2kSignIn
{
    public static void SignIn(IContext context)
    {
        ((MVCSContext)context).InjectionBinder.GetInstance<Ball2kMessageSender>().CsAccountSignInSocial(null, GameUtils.GetUDID());
    }
}
