using UnityEngine;

/// <summary>
/// Keeps the camera currently in control of the view.
/// </summary>
public class CameraController : MonoBehaviour
{
    public Camera cameraActual;

    public void SetCurrentCamera(Camera camera)
    {
        cameraActual = camera;
    }
}
