/*
 * Sets up the main camera from this placeholder object. On Awake it copies this object's position
 * and rotation to the main camera and gives it a random background from four colors. It sets the
 * main camera's zoom from this object's own tk2dCamera zoom, then disables its own camera and
 * destroys itself unless Rotate is set.
 */
using UnityEngine;

public class RemoveOnAwake : MonoBehaviour
{

    Camera cam;
    public bool Rotate;
    bool zooming;
    float basicZF;
    float endZF = 1.6f;

    public Color32 c1, c2, c3, c4, c5, c6;
    public Color32[] colors;
    int position;

    void Awake()
    {
        c1 = new Color32(159, 255, 126, 255);
        c3 = new Color32(255, 241, 120, 255);
        c4 = new Color32(249, 214, 255, 255);
        c2 = new Color32(120, 232, 248, 255);

        colors = new Color32[4];
        colors[0] = c1;
        colors[1] = c2;
        colors[2] = c3;
        colors[3] = c4;

        position = 0;

        cam = Camera.main;

        cam.transform.position = transform.position;
        cam.transform.rotation = transform.rotation;

        GetColor();

        // on desktop players zoom *out* a bit so we can see more of the board
        float delta = 0;
        switch (Application.platform) {
            case RuntimePlatform.WindowsPlayer: delta = 0.5f; break;
            case RuntimePlatform.OSXPlayer: delta = 0.5f; break;
            case RuntimePlatform.LinuxPlayer: delta = 0.5f; break;
        }
        // The zoom is this object's own zoom minus delta. For example, 2.0 becomes 1.5 on a
        // Windows, macOS or Linux player and stays 2.0 on other platforms.
        cam.GetComponent<tk2dCamera>().ZoomFactor = GetComponent<tk2dCamera>().ZoomFactor - delta;

        basicZF = cam.GetComponent<tk2dCamera>().ZoomFactor;

        cam.GetComponent<EffectsMan>().SetZoom(basicZF);

        this.GetComponent<Camera>().enabled = false;

        if (!this.Rotate)
        {
            Destroy(this.gameObject);
        }
    }

    void GetColor()
    {
        // Random.Range with int bounds excludes the upper bound, so index 0 to 3 is picked.
        cam.backgroundColor = colors[Random.Range(0, colors.Length)];
    }
}
