// Stand-in for UnityEngine.UI.Button: clicked by a release over the object that was pressed.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }
}
