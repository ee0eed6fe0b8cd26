using UnityEngine;

/// <summary>
/// A curve over u from 0 to 1, straight between points, which are relative to this object.
/// </summary>
public class Parametric : MonoBehaviour
{
	public Vector3[] points;

	public virtual Vector3 GetPositionAt (float u)
	{
		float f = Mathf.Clamp01(u) * (points.Length - 1);
		int i = Mathf.Min((int)f, points.Length - 2);
		return transform.position + transform.rotation * (points[i] + (points[i + 1] - points[i]) * (f - i));
	}

	public virtual Vector3 GetDirectionAt (float u)
	{
		return (GetPositionAt(u + 0.001f) - GetPositionAt(u - 0.001f)).normalized;
	}
}
