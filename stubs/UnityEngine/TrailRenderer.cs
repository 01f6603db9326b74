// Stand-in for UnityEngine.TrailRenderer: nothing is drawn; show tells where it is and if it is on.
namespace UnityEngine
{
    public class TrailRenderer : Behaviour
    {
        internal override string Describe()
        {
            return $"TrailRenderer {(enabled ? "on" : "off")} at {transform.position}";
        }
    }
}
