// Stand-in for Unity's UnityEngine.Assertions namespace (imported by src; no member is called).
namespace UnityEngine.Assertions
{
    public static class Assert
    {
        public static void IsTrue(bool condition) { if (!condition) Debug.LogError("Assertion failed"); }
    }
}
