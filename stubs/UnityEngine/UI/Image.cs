// Stand-in for UnityEngine.UI.Image: its art is not drawn.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        internal override string Describe()
        {
            return $"Image alpha {color.a:0.00}";
        }
    }
}
