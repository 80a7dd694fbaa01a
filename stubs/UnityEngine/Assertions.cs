// Stand-in for Unity's UnityEngine.Assertions namespace: src only imports it, so it holds one empty type.
namespace UnityEngine.Assertions
{
    internal class AssertionsNamespace
    {
    }
}
