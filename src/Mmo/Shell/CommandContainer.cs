/*
 * Offers both an interface form and a delegate form for registering command targets into a
 * ConfigurableCommandRegistry.
 */
namespace Mmo.Shell {
	public interface IMethodTargetRegistrar
	{
		void Register(ConfigurableCommandRegistry registry);
	}

	public delegate void MethodTargetRegistrar(ConfigurableCommandRegistry registry);
}
