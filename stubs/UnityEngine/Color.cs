// Stand-in for UnityEngine.Color.
namespace UnityEngine
{
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public Color(float r, float g, float b) : this(r, g, b, 1)
        {
        }

        /// <summary>
        /// Leaves t unclamped, unlike Unity's Color.Lerp, which clamps it to 0..1.
        /// </summary>
        internal static Color Lerp(Color from, Color to, float t)
        {
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }
    }
}
