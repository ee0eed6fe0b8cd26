/*
 * Keeps its latest instance in Inst and the current RenderMode, Normal by default.
 */
using UnityEngine;

public class SettingsMgr : MonoBehaviour
{
	public static SettingsMgr Inst;

	public RenderMode Mode;

	public virtual void Awake ()
	{
		Inst = this;
	}
}
