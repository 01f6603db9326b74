// Stand-in for UnityEngine.Time: the player's clock, 1/60 s a frame.
namespace UnityEngine
{
    public static class Time
    {
        public const float deltaTime = 1f / 60;

        public static float time { get; internal set; }
    }
}
