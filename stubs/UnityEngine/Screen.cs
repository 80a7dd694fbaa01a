// Stand-in for Unity's UnityEngine.Screen: a fixed portrait phone screen; the host may change it.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
    }
}
