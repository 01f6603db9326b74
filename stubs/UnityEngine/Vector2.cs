// Stand-in for UnityEngine.Vector2.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);

        /// <summary>
        /// Exact here, while Unity's == also counts vectors within a tiny distance as equal.
        /// </summary>
        public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;

        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public override bool Equals(object obj) => obj is Vector2 v && this == v;

        public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode();

        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }
}
