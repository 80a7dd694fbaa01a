/*
 * Loads a patch assembly from disk at runtime. When the file at PathUtils.InjectFixCodePath
 * exists, its bytes are read whole and handed to PatchManager.Load through a MemoryStream, and the
 * load time is logged.
 */
using IFix.Core;
using System.Diagnostics;
using System.IO;
using com.bribevex.Common;
using UnityEngine;
namespace IFix
{
    /// <summary> 注入fix </summary>
    public class InjectFix : Singleton<InjectFix>
    {

        public void Inject()
        {
            // Any exception from reading or loading is caught and logged as a warning, so a broken
            // or unreadable patch does not stop the caller.
            try
            {
                if (File.Exists(PathUtils.InjectFixCodePath))
                {
                    byte[] dllBytes = File.ReadAllBytes(PathUtils.InjectFixCodePath);
                    if (dllBytes != null)
                    {
                        LogManager.LogWarning("loading Assembly-CSharp.patch ...");
                        Stopwatch stopwatch = Stopwatch.StartNew();
                        PatchManager.Load(new MemoryStream(dllBytes));
                        LogManager.LogWarning("patch Assembly-CSharp.patch, using " + stopwatch.ElapsedMilliseconds + " ms");
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogManager.LogWarning(ex);
            }
        }
    }
}
