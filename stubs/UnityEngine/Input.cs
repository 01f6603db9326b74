// Stand-in for UnityEngine.Input, fed by the player: one finger, which is also the mouse.
namespace UnityEngine
{
    public static class Input
    {
        internal static bool down;
        internal static bool pressedThisFrame;
        internal static bool releasedThisFrame;
        internal static Vector2 fingerPosition;
        internal static KeyCode keyThisFrame;

        public static int touchCount => down ? 1 : 0;

        public static Vector3 mousePosition => fingerPosition;

        /// <summary>
        /// Ignores index and returns the finger's position even with no touch down.
        /// </summary>
        public static Touch GetTouch(int index)
        {
            return new Touch { position = fingerPosition };
        }

        public static bool GetMouseButton(int button) => down;

        public static bool GetMouseButtonDown(int button) => pressedThisFrame;

        public static bool GetMouseButtonUp(int button) => releasedThisFrame;

        public static bool GetKeyDown(KeyCode key) => keyThisFrame == key;
    }
}
