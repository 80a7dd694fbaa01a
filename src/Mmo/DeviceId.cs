/*
 * An empty class with only a parameterless constructor, holding no state.
 */
namespace Mmo
{
    public class DeviceId
    {
        public DeviceId()
        {
        }
    }
}
