// Stand-in for UnityEngine.AudioClip: only its name; the sound itself is art.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
