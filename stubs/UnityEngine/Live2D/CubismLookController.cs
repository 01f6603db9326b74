// Stand-in for the Live2D SDK's CubismLookController: each frame it turns the model's gaze to an
// active target's position; the model's art is not rebuilt, show prints the gaze.
using UnityEngine;

namespace Live2D.Cubism.Framework.LookAt
{
    public class CubismLookController : MonoBehaviour
    {
        public Object Target;

        private Vector3 gaze;

        private void Update()
        {
            if (Target is ICubismLookTarget target && target.IsActive())
            {
                gaze = target.GetPosition();
            }
        }

        internal override string Describe()
        {
            return $"gaze {gaze}";
        }
    }
}
