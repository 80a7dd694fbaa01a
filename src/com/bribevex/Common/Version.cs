using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// The app's version as shown to the player (Unity gives Android's version name here).
    /// </summary>
    public static class Version
    {
        public static string GetAndroidAppVersion()
        {
            return Application.version;
        }
    }
}
