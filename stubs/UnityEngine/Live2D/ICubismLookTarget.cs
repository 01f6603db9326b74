// Stand-in for the Live2D SDK's ICubismLookTarget.
using UnityEngine;

namespace Live2D.Cubism.Framework.LookAt
{
    public interface ICubismLookTarget
    {
        Vector3 GetPosition();

        bool IsActive();
    }
}
