/*
 * Returns a repository instance for the repository type named by the generic argument.
 */
namespace Mmo.Data
{
	public interface IRepositoryFactory
	{
		T GetRepository<T>();
	}
}
