namespace com.bribevex.Common
{
    // The device's details for the network layer (MessageManager keeps a reference); nothing in
    // the game reads a field of it yet.
    public class DeviceInfo : Singleton<DeviceInfo>
    {
    }
}
