namespace com.bribevex.Common
{
    /// <summary>
    /// The id source the managers hold (ManagerMediator.GuidGenerator).
    /// </summary>
    public class GuidGenerator
    {
    }
}
