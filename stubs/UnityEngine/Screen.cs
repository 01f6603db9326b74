// Stand-in for UnityEngine.Screen: the phone's screen, origin bottom left.
namespace UnityEngine
{
    public static class Screen
    {
        public const int width = 1080;
        public const int height = 1920;
    }
}
