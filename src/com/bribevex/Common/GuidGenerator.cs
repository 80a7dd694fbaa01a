namespace com.bribevex.Common
{
    // The id source the managers hold (ManagerMediator.GuidGenerator); nothing asks it for an id yet.
    public class GuidGenerator
    {
    }
}
