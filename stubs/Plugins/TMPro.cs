// Stand-in for the TextMesh Pro plug-in's TMPro namespace: src only imports it, so it holds one empty type.
namespace TMPro
{
    internal class TMProNamespace
    {
    }
}
