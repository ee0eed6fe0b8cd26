/*
 * Places the main camera from an Attribs record each late update. Earlier records are kept on a
 * stack, so PushAttribs, SetAttrib and PopAttribs can switch the view and restore it.
 */
using System.Collections.Generic;
using UnityEngine;

public class CordyCamera : MonoBehaviour
{
	[System.Serializable]
	public class Attribs
	{
		public Transform target;

		public Vector3 position;

		public Vector3 lookAt;

		public float rotationEasing;

		public virtual Attribs Clone ()
		{
			return (Attribs)MemberwiseClone();
		}
	}

	public Attribs attribs;

	private Stack<Attribs> saved = new Stack<Attribs>();

	public virtual void PushAttribs (Dispatcher sender)
	{
		// Pushes the reference, not a copy, so later edits to that Attribs show after Pop; Clone
		// gives a shallow copy.
		saved.Push(attribs);
	}

	public virtual void SetAttrib (Attribs newAttribs)
	{
		attribs = newAttribs;
	}

	public virtual void PopAttribs (Dispatcher sender)
	{
		// Pop on an empty stack throws InvalidOperationException, so each pop needs an earlier
		// push.
		attribs = saved.Pop();
	}

	/// <summary>
	/// The main camera sits at target + position and turns rotationEasing of the way toward
	/// target + lookAt each frame.
	/// </summary>
	public virtual void LateUpdate ()
	{
		if ( attribs == null || !attribs.target ) return;
		Transform cam = Camera.main.transform;
		cam.position = attribs.target.position + attribs.position;
		Quaternion look = Quaternion.LookRotation(attribs.target.position + attribs.lookAt - cam.position);
		cam.rotation = Quaternion.Slerp(cam.rotation, look, attribs.rotationEasing);
	}
}
