/*
 * Prints three numbered lines one frame apart while the game is paused; a dispatcher callback
 * starts it as a coroutine.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Hub03 : MonoBehaviour
{

	public Hub03 ()
	{
	}

	public virtual void SomeAction (Dispatcher sender)
	{
		StartCoroutine(DoAction());
	}

	public virtual IEnumerator DoAction ()
	{
		PauseManager.Inst.Pause();
		print("1");
		yield return null;
		print("2");
		yield return null;
		print("3");
		PauseManager.Inst.Unpause();
	}

	public virtual void Main () {
	}
}
