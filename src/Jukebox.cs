/*
 * Keeps its latest instance in Inst, with music enabled by default.
 */
using UnityEngine;

public class Jukebox : MonoBehaviour
{
	public static Jukebox Inst;

	public bool IsMusicEnabled = true;

	public virtual void Awake ()
	{
		Inst = this;
	}
}
