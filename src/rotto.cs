/*
 * While the object is dragged, it rotates about its local z axis to follow the pointer around its
 * screen position, using the camera named Camera.
 */
using UnityEngine;

public class rotto : MonoBehaviour
{
    float baseAngle;
    Camera cam;

    void Start()
    {
        cam = GameObject.Find("Camera").GetComponent<Camera>();
    }

    void OnMouseDown()
    {
        Vector3 vec3 = cam.WorldToScreenPoint(transform.position);
        vec3 = Input.mousePosition - vec3;
        baseAngle = Mathf.Atan2(vec3.y, vec3.x) * Mathf.Rad2Deg;
        // Subtracting the current facing keeps the object still at the moment of the grab, so it
        // turns only by how far the pointer sweeps.
        baseAngle -= Mathf.Atan2(transform.right.y, transform.right.x) * Mathf.Rad2Deg;
    }

    void OnMouseDrag()
    {
        Vector3 vec3 = cam.WorldToScreenPoint(transform.position);
        vec3 = Input.mousePosition - vec3;
        float angle = Mathf.Atan2(vec3.y, vec3.x) * Mathf.Rad2Deg - baseAngle;
        transform.localRotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }



}
