/*
 * Open plays the "open" clip through the first AnimationPlayer in this door's hierarchy.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
	public virtual void Open (Dispatcher sender)
	{
		GetComponentInChildren<AnimationPlayer>().BlendTo("open");
	}
}
