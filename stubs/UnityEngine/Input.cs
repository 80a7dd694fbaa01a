// Stand-in for Unity's UnityEngine.Input: mouse state fed by the host through Input's loop hooks (see EngineLoop).
namespace UnityEngine
{
    public static class Input
    {
        internal static Vector3 fedPosition;
        internal static bool fedPressed;
        static bool held, wasHeld;

        public static Vector3 mousePosition { get { return fedPosition; } }
        public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }

        internal static void BeginFrame()
        {
            wasHeld = held;
            held = fedPressed;
        }
    }
}
