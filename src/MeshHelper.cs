using UnityEngine;

public static class MeshHelper {
    /// <summary>
    /// Builds a tube of the given radius round the spline from u = start to end on the parent's
    /// object; inward turns each triangle's normal toward the curve.
    /// </summary>
    public static void ExtrudeSpline(Parametric spline, Transform parent, int resolutionAlong, int resolutionAround, float radius, float start, float end, bool inward) {
        Vector3[] vertices = new Vector3[resolutionAlong * resolutionAround];
        int[] triangles = new int[(resolutionAlong - 1) * resolutionAround * 6];
        Quaternion toLocal = Quaternion.Inverse(parent.rotation);

        for (int i = 0; i < resolutionAlong; i++) {
            float u = start + (end - start) * i / (resolutionAlong - 1);
            Quaternion frame = Quaternion.LookRotation(spline.GetDirectionAt(u));
            for (int j = 0; j < resolutionAround; j++) {
                float angle = 2 * Mathf.PI * j / resolutionAround;
                Vector3 ring = frame * new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0);
                vertices[i * resolutionAround + j] = toLocal * (spline.GetPositionAt(u) + ring * radius - parent.position);
                if (i == 0) continue;

                // a and b lie on the previous ring, c and d below them on this one.
                int a = (i - 1) * resolutionAround + j, b = (i - 1) * resolutionAround + (j + 1) % resolutionAround;
                int c = a + resolutionAround, d = b + resolutionAround;
                int[] quad = inward ? new int[] { a, c, b, b, c, d } : new int[] { a, b, c, b, d, c };
                quad.CopyTo(triangles, a * 6);
            }
        }

        Mesh mesh = new Mesh();
        mesh.vertices = vertices;
        mesh.triangles = triangles;
        parent.gameObject.AddComponent<MeshFilter>().mesh = mesh;
        parent.gameObject.AddComponent<MeshRenderer>();
    }
}
