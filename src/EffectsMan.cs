using UnityEngine;

/// <summary>
/// Sits on the main camera and keeps the zoom factor that the camera rig hands it.
/// </summary>
public class EffectsMan : MonoBehaviour
{

    public float zoomFactor;

    public void SetZoom(float zoom)
    {
        zoomFactor = zoom;
    }
}
