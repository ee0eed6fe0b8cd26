/*
 * Plays clips on the same object's Animation component: BlendTo enables it and cross-fades, while
 * Pause disables it.
 */
using UnityEngine;

public class AnimationPlayer : MonoBehaviour
{
	public virtual void BlendTo (string clip)
	{
		Animation anim = GetComponent<Animation>();
		anim.enabled = true;
		anim.CrossFade(clip);
	}

	/// <summary>
	/// Holds the current pose.
	/// </summary>
	public virtual void Pause ()
	{
		GetComponent<Animation>().enabled = false;
	}
}
