using UnityEngine;

/// <summary>
/// A curve that winds round this object's up axis, the other way round when invertDirection is set.
/// </summary>
public class Helix : Parametric
{
	public float radius = 1;

	public float height = 4;

	public float turns = 2;

	public bool invertDirection;

	public override Vector3 GetPositionAt (float u)
	{
		float angle = 2 * Mathf.PI * turns * Mathf.Clamp01(u) * (invertDirection ? -1 : 1);
		return transform.position + transform.rotation * new Vector3(radius * Mathf.Cos(angle), height * Mathf.Clamp01(u), radius * Mathf.Sin(angle));
	}
}
