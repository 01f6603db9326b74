// Stand-in for UnityEngine.KeyCode: the keys a phone has.
namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        Escape,
        Menu,
    }
}
