/*
 * Keeps its latest instance in Inst and loads levels by name through Application.LoadLevel.
 */
using UnityEngine;

public class MetagameHelper : MonoBehaviour
{
	public static MetagameHelper Inst;

	public virtual void Awake ()
	{
		Inst = this;
	}

	public virtual void GoToLevel (string level)
	{
		Application.LoadLevel(level);
	}
}
