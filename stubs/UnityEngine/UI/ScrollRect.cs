// Stand-in for UnityEngine.UI.ScrollRect: a finger that slides more than a few pixels inside it
// clicks nothing.
namespace UnityEngine.UI
{
    public class ScrollRect : Behaviour
    {
        public bool vertical { get; set; } = true;
    }
}
