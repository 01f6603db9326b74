using UnityEngine;
using Live2D.Cubism.Framework.LookAt;

/// <summary>
/// Gives the Live2D model a gaze target that follows the pointer only while it is held down.
/// </summary>
public class CubismLookTarget : MonoBehaviour, ICubismLookTarget
{
    // Whether or not the target is active
    private bool active = true;

    /// <see cref="ICubismLookTarget.GetPosition"/>
    public Vector3 GetPosition()
    {
        // With no press, the model looks at the centre.
        if (!Input.GetMouseButton(0))
        {
            return Vector3.zero;
        }

        Vector3 position = Input.mousePosition;

        // Normalize position to range [-1, 1]
        position = Camera.main.ScreenToViewportPoint(position) * 2.0f - Vector3.one;
        return position;
    }

    /// <see cref="ICubismLookTarget.IsActive"/>.
    public bool IsActive()
    {
        return active;
    }

    /// <see cref="ICubismLookTarget.SetActive"/>.
    public void SetActive(bool active)
    {
        this.active = active;
    }
}
