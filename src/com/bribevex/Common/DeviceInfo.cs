namespace com.bribevex.Common
{
    /// <summary>
    /// The device's details for the network layer (MessageManager keeps a reference).
    /// </summary>
    public class DeviceInfo : Singleton<DeviceInfo>
    {
    }
}
