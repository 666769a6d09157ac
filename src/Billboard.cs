/*
 * Keeps an object facing the main camera and rescales it every frame so it holds about the same
 * on-screen size at any distance, fetching Camera.main again if it was missing.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{
    private Camera cam;

    public float size = 1f;

    void Start()
    {
        cam = Camera.main;
    }

    void LateUpdate()
    {
        if (cam == null)
        {
            cam = Camera.main;
        }
        transform.LookAt(cam.transform, cam.transform.up);
        transform.localScale = Vector3.one * CalculateGizmoScale(transform.position) * size;

        var rot = transform.localRotation.eulerAngles;
        transform.localRotation = Quaternion.Euler(rot);
    }

    private float CalculateGizmoScale(Vector3 pos)
    {

        // Depth along the camera's view axis; the final clamp to 0.0001 keeps objects beside or
        // behind the camera from getting zero or negative scale.
        float distance = Vector3.Dot(pos - cam.transform.position, cam.transform.forward);
        float width = cam.pixelWidth;
        float height = cam.pixelHeight;
        float totalPixels = Mathf.Sqrt(width * width + height * height);
        float fov = Mathf.Tan(cam.fieldOfView * Mathf.Deg2Rad);

        float realTotalWidth = totalPixels * fov;

        return Mathf.Max(0.0001f, distance / realTotalWidth * 100f);
    }

}
