// Stand-in for the IFix hot-fix runtime (IFix.Core.PatchManager) and its [Hotfix] marker. No patch can
// be applied outside the engine: Load reads the patch stream and reports that nothing was applied.
using System;
using System.IO;

namespace IFix.Core
{
    public static class PatchManager
    {
        public static void Load(Stream stream)
        {
            long length = stream.Length;
            stream.Dispose();
            Console.WriteLine("IFix stand-in: patch of " + length + " bytes not applied");
        }
    }
}

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
public class HotfixAttribute : Attribute
{
}
