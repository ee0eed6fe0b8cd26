/*
 * Builds a tube along a Parametric spline in segmentCount child meshes at Start, then moves the
 * main camera along the spline each frame. The target rotation is turned by each frame's change in
 * spline direction and eased toward, so the camera follows the curve smoothly.
 */
using UnityEngine;

public class JackFX : MonoBehaviour {

    public int resolutionAlong = 16;
    public int resolutionAround = 8;
    public float radius = 1;
    public float period = 15;
    public Material mat;
    public int segmentCount = 10;

    Parametric spline;
    Transform root, cam;
    float u;
    Quaternion targetRotation;

    void Start() {
        spline = GetComponent<Parametric>();
        root = transform;
        cam = Camera.main.transform;

        float start = 0, incr = 1f / segmentCount;

        for (int i = 0; i < segmentCount; i++) {
            GameObject go = new GameObject("Segment" + i);
            Transform temp = go.transform;

            temp.parent = root;
            temp.localPosition = Vector3.zero;
            temp.localRotation = Quaternion.identity;
            temp.localScale = Vector3.one;

            // start += incr passes the next start as the end, so 10 segments cover 0 to 0.1, 0.1
            // to 0.2, and so on up to 1.
            MeshHelper.ExtrudeSpline(spline, temp, resolutionAlong, resolutionAround, radius, start, start += incr, true);
            go.renderer.sharedMaterial = mat;
        }

        cam.position = spline.GetPositionAt(0);
        cam.rotation = targetRotation = Quaternion.LookRotation(spline.GetDirectionAt(0));
    }

    void Update() {
        Vector3 previousDirection = spline.GetDirectionAt(u);
        // One full loop takes period seconds, and % 1 wraps u back to the start.
        u = (u + Time.deltaTime / period) % 1;
        Vector3 currentDirection = spline.GetDirectionAt(u);

        cam.position = spline.GetPositionAt(u);

        targetRotation = Quaternion.FromToRotation(previousDirection, currentDirection) * targetRotation;

        cam.rotation = Ease.Towards(cam.rotation, targetRotation, 0.9925f);
    }
}
