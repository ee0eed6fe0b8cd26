using System.Collections;
using UnityEngine;

/// <summary>
/// Waits in real time, so cutscenes go on while play is paused.
/// </summary>
public class RealTime : MonoBehaviour
{
	public static RealTime Inst;

	public static float DeltaTime;

	private float lastTime;

	public virtual void Awake ()
	{
		Inst = this;
		lastTime = Time.realtimeSinceStartup;
	}

	public virtual void Update ()
	{
		DeltaTime = Time.realtimeSinceStartup - lastTime;
		lastTime = Time.realtimeSinceStartup;
	}

	public virtual Coroutine WaitForSeconds (float seconds)
	{
		return StartCoroutine(WaitUntil(Time.realtimeSinceStartup + seconds));
	}

	private IEnumerator WaitUntil (float endTime)
	{
		while ( Time.realtimeSinceStartup < endTime ) yield return null;
	}
}
