using UnityEngine;

/// <summary>
/// The player object; it carries CordyCamera, CordyInput, and CordySFX on a child.
/// </summary>
public class Cordy : MonoBehaviour
{
	public static Cordy Inst;

	public virtual void Awake ()
	{
		Inst = this;
	}
}
