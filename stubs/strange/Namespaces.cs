// Stand-in for StrangeIoC's remaining namespaces that the game's files name in `using` lines only
// (framework.api, pool), and for the example service pair that SignalsContext binds
// (strange.examples.signals.IService / Service).
namespace strange.framework.api
{
    internal class FrameworkApiNamespace
    {
    }
}

namespace strange.extensions.pool.api
{
    internal class PoolApiNamespace
    {
    }
}

namespace strange.extensions.pool.impl
{
    internal class PoolImplNamespace
    {
    }
}

namespace strange.examples.signals
{
    public interface IService
    {
    }

    public class Service : IService
    {
    }
}
