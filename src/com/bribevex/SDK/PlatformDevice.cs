using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK
{
    public class PlatformDevice : UnitySingletonPersistent<PlatformDevice>
    {
        public void QuitApp()
        {
            Application.Quit();
        }
    }
}
