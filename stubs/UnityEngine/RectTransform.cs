// Stand-in for UnityEngine.RectTransform: a transform with a size centred on its position.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal,
            Vertical,
        }

        public Vector2 sizeDelta { get; set; }

        /// <summary>
        /// Always centred here, whereas in Unity the rect's corner depends on the pivot.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            sizeDelta = axis == Axis.Horizontal ? new Vector2(size, sizeDelta.y) : new Vector2(sizeDelta.x, size);
        }

        internal bool Contains(Vector2 point)
        {
            Vector3 centre = position;
            return point.x >= centre.x - sizeDelta.x / 2 && point.x <= centre.x + sizeDelta.x / 2
                && point.y >= centre.y - sizeDelta.y / 2 && point.y <= centre.y + sizeDelta.y / 2;
        }
    }
}
