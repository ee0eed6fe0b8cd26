using UnityEngine;

public class Outlet : Dispatcher
{
	public event Callback onCharged;

	/// <summary>
	/// Raises onCharged with this outlet, unless the outlet is off.
	/// </summary>
	public virtual void Charge (Dispatcher sender)
	{
		if ( enabled && onCharged != null ) onCharged(this);
	}
}
