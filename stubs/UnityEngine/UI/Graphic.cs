// Stand-in for UnityEngine.UI.Graphic: a colour and whether it takes touches.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = new Color(1, 1, 1, 1);

        public bool raycastTarget { get; set; } = true;
    }
}
