/*
 * Plays a one-time boss flourish when dispatched. It switches off the crabot's input, makes its
 * body kinematic, pauses the game and moves the red ball's renderer and collider into the socket.
 * The camera then frames the scene while sparks, a flourish animation and sounds play on timed
 * waits. Afterwards it restores the camera, freezes the animation, attaches the steps to the
 * crabot, shows them and unpauses.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Maze02 : MonoBehaviour
{
	public CordyCamera.Attribs cameraSettings;
	
	public ZapFX sparks;
	
	public ZapFX secondarySparks;
	
	public GameObject crabot;
	
	public GameObject steps;
	
	public Transform socket;
	
	private bool didFlourish;
	
	
	public Maze02()
	{
	}
	
	public virtual void DoBossFlourish(Dispatcher sender) {
		// didFlourish makes repeated dispatches start the sequence only once; nothing resets it.
		if ( !didFlourish )
		{
			didFlourish = true;
			StartCoroutine(BossFlourishFX());
		}
	}
	
	public virtual IEnumerator BossFlourishFX()
	{
		SharedSoundFX sharedSounds = cameraSettings.target.GetComponentInChildren<SharedSoundFX>();
		CordySFX cordySounds = Cordy.Inst.GetComponentInChildren<CordySFX>();
		AnimationPlayer crabotRig = crabot.GetComponentInChildren<AnimationPlayer>();
		SimpleCrabotInput crabotInput = crabot.GetComponentInChildren<SimpleCrabotInput>();
		Rigidbody crabotBody = crabot.GetComponent<Rigidbody>();
		// The ball is found by its runtime clone name, so that object must exist when the flourish
		// starts.
		Outlet redBall = GameObject.Find("BallDynamicRed(Clone)").GetComponent<Outlet>();
		if ( crabotInput ) crabotInput.enabled = false;
		if ( crabotBody ) crabotBody.isKinematic = true;
		yield return RealTime.Inst.WaitForSeconds(0.3f);
		PauseManager.Inst.Pause();
		redBall.enabled = false;
		Renderer ballRenderer = redBall.GetComponentInChildren<Renderer>();
		Collider collider = redBall.GetComponentInChildren<Collider>();
		// Ball parts go under the socket when it is set, and otherwise under the sparks object's
		// parent; with neither set, they stay where they are.
		if ( socket || sparks )
		{
			if ( ballRenderer )
			{
				ballRenderer.transform.parent = (socket) ? socket : sparks.transform.parent;
				ballRenderer.transform.localPosition = Vector3.zero;
			}
			if ( collider )
			{
				collider.transform.parent = (socket) ? socket : sparks.transform.parent;
				collider.transform.localPosition = Vector3.zero;
			}
		}
		CordyCamera cam = Cordy.Inst.GetComponent<CordyCamera>();
		cam.PushAttribs(null);
		cam.SetAttrib( cameraSettings );
		yield return RealTime.Inst.WaitForSeconds(0.5f);
		if ( sparks ) sparks.Zap(null);
		if ( crabotRig ) crabotRig.BlendTo( "flourish" );
		cordySounds.charge.Play();
		yield return RealTime.Inst.WaitForSeconds(1.6f);
		secondarySparks.Zap(null);
		yield return RealTime.Inst.WaitForSeconds(2);
		sharedSounds.Play(0.5f);
		yield return RealTime.Inst.WaitForSeconds(2);
		cam.PopAttribs(null);
		if ( crabotRig ) crabotRig.Pause();
		// The steps are placed at the crabot's origin and follow it from then on.
		steps.transform.parent = crabot.transform;
		steps.transform.localPosition = Vector3.zero;
		steps.active = true;
		PauseManager.Inst.Unpause();
	}

	public virtual void Main () {
	}
}
