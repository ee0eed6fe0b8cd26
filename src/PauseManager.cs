/*
 * Pause sets Time.timeScale to 0 and Unpause sets it back to 1; Inst holds the latest instance.
 */
using UnityEngine;

public class PauseManager : MonoBehaviour
{
	public static PauseManager Inst;

	public virtual void Awake ()
	{
		Inst = this;
	}

	public virtual void Pause ()
	{
		Time.timeScale = 0;
	}

	public virtual void Unpause ()
	{
		Time.timeScale = 1;
	}
}
