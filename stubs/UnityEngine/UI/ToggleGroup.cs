// Stand-in for UnityEngine.UI.ToggleGroup: on the parent of its toggles, keeps one of them on.
namespace UnityEngine.UI
{
    public class ToggleGroup : Behaviour
    {
    }
}
