// Stand-in for Unity's UnityEngine.Screen: a fixed portrait phone screen.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; } = 720;
        public static int height { get; } = 1280;
    }
}
