using System.IO;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// Resource paths (under Resources/) and file paths the game reads.
    /// </summary>
    public static class PathUtils
    {
        public const string PlanElementPath = "UI/Element/PlanElement";
        public const string RecordElementPath = "UI/Element/RecordElement";
        public const string WalletElementPath = "UI/Element/WalletElement";
        public const string WorkElementPath = "UI/Element/WorkElement";
        public const string ShootElementViewResourcePath = "UI/Element/ShootElementView";
        public const string UI3DLightResourcePath = "UI/UI3DLight";

        // A downloaded hot-fix patch, if any.
        public static string InjectFixCodePath
        {
            get { return Path.Combine(Application.persistentDataPath ?? ".", "Assembly-CSharp.patch.bytes"); }
        }
    }
}
