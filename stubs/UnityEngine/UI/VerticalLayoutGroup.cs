// Stand-in for UnityEngine.UI.VerticalLayoutGroup: stacks the active children top-down by their
// heights, from this object's position, at the end of every frame.
namespace UnityEngine.UI
{
    public class VerticalLayoutGroup : Behaviour
    {
        public float spacing { get; set; }

        internal void Layout()
        {
            float y = 0;
            foreach (Transform child in transform)
            {
                if (child.gameObject.activeSelf && !child.gameObject.destroyed)
                {
                    float height = ((RectTransform)child).sizeDelta.y;
                    child.localPosition = new Vector3(child.localPosition.x, y - height / 2);
                    y -= height + spacing;
                }
            }
        }
    }
}
