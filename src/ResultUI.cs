/*
 * Keeps its latest instance in Inst, along with a forceHideResultScreen flag that is false by
 * default.
 */
using UnityEngine;

public class ResultUI : MonoBehaviour
{
	public static ResultUI Inst;

	public bool forceHideResultScreen;

	public virtual void Awake ()
	{
		Inst = this;
	}
}
