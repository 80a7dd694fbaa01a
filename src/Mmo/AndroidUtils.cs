/*
 * Reads a value from the application's manifest meta-data through Unity's Java bridge. It takes
 * the application context from the current Unity activity, asks the package manager for the
 * application info with meta-data included, and looks the key up in its metaData bundle.
 */
using UnityEngine;

namespace Mmo
{
    public static class AndroidUtils
    {
        public static string GetMetaDataValue(string key)
        {
            // Off Android there is no Java runtime to call, so the lookup returns null.
            if (Application.platform != RuntimePlatform.Android)
            {
                return null;
            }

            var currentContext = GetCurrentContext();
            var packageName = currentContext.Call<string>("getPackageName");
            var PackageManagerClass = new AndroidJavaClass("android.content.pm.PackageManager");
            int GET_META_DATA = PackageManagerClass.GetStatic<int>("GET_META_DATA");

            var packageManager = currentContext.Call<AndroidJavaObject>("getPackageManager");

            var activityInfo = packageManager.Call<AndroidJavaObject>("getApplicationInfo", packageName, GET_META_DATA);

            var metaDataBundle = activityInfo.Get<AndroidJavaObject>("metaData");

            var o = metaDataBundle.Call<AndroidJavaObject>("get", key);

            // A key absent from the bundle comes back as a null Java object and maps to null here;
            // other values return in their Java string form.
            return o?.Call<string>("toString");
        }

        static AndroidJavaObject GetCurrentContext()
        {
            return new AndroidJavaClass("com.unity3d.player.UnityPlayer")
                .GetStatic<AndroidJavaObject>("currentActivity")
                .Call<AndroidJavaObject>("getApplicationContext");
        }
    }
}
