/*
 * Adds no behaviour to KeyValueRepository; its dependencies are set through the inherited
 * properties.
 */
namespace Mmo.Data
{
    public class PlayerPrefsRepository<T, ID> : KeyValueRepository<T, ID>
    {
        public PlayerPrefsRepository()
        {
        }
    }
}
