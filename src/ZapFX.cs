using System.Collections;
using UnityEngine;

public class ZapFX : MonoBehaviour
{
	public float duration = 2;

	private float hideTime;

	/// <summary>
	/// Shows the child renderers, along the object's curve where it has one, for duration seconds
	/// of real time; the last zap decides when they hide.
	/// </summary>
	public virtual void Zap (Dispatcher sender)
	{
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		Parametric curve = GetComponent<Parametric>();
		for ( int i = 0; i < renderers.Length; i++ )
		{
			renderers[i].enabled = true;
			if ( curve ) renderers[i].transform.position = curve.GetPositionAt(renderers.Length > 1 ? i / (renderers.Length - 1f) : 0);
		}
		hideTime = Time.realtimeSinceStartup + duration;
		StartCoroutine(Hide(renderers));
	}

	private IEnumerator Hide (Renderer[] renderers)
	{
		while ( Time.realtimeSinceStartup < hideTime ) yield return null;
		for ( int i = 0; i < renderers.Length; i++ ) renderers[i].enabled = false;
	}
}
