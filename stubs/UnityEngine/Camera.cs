// Stand-in for UnityEngine.Camera: the one camera sees the whole screen.
namespace UnityEngine
{
    public class Camera
    {
        public static Camera main { get; } = new Camera();

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }
    }
}
