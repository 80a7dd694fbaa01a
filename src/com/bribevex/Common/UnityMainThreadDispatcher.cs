namespace com.bribevex.Common
{
    /// <summary>
    /// The persistent engine object MessageManager makes sure exists.
    /// </summary>
    public class UnityMainThreadDispatcher : UnitySingletonPersistent<UnityMainThreadDispatcher>
    {
    }
}
