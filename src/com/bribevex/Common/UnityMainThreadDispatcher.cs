namespace com.bribevex.Common
{
    // The persistent engine object MessageManager makes sure exists; nothing queues work on it yet.
    public class UnityMainThreadDispatcher : UnitySingletonPersistent<UnityMainThreadDispatcher>
    {
    }
}
