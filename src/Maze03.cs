/*
 * Runs two scripted sequences that pause the game, around a screen and an outlet. Start gives the
 * screen and outlet their own material copies, dims the outlet, disables it and hooks BossIGCS to
 * its onCharged event. FlipScreenIGCS powers up the screen, fades the outlet to white and then
 * enables it, so charging the outlet can trigger BossIGCS. BossIGCS zaps sparks, moves the camera
 * to the door, spins two rotors, slides the door along a spline and opens it.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Maze03 : MonoBehaviour
{	
	public Renderer screen;
	
	public Outlet outlet;
	
	public CordyCamera.Attribs cameraAttribs;
	
	public CordyCamera.Attribs flourishAttribs;
	
	public ZapFX spiralZap;
	
	public ZapFX secondarySparks;
	
	public ZapFX thirdSparks;
	
	public ZapFX doorSparks;
	
	public Color dimColor = Color.black;
	
	public Transform rotor1;
	
	public Transform rotor2;
	
	public Parametric doorSpline;
	
	public Transform doorJoint;

	/// <summary>
	/// Holds per-instance material copies made in Start, so recoloring them leaves other users of
	/// the original materials unchanged.
	/// </summary>
	private Renderer[] outletRenderers;
	
	
	public virtual void DoBossIGCS (Dispatcher sender)
	{
		StartCoroutine(BossIGCS());
	}
	

	public virtual void OnScreenFlipped (Dispatcher sender)
	{
		StartCoroutine(FlipScreenIGCS());
	}
	
	public virtual void TestEverything (Dispatcher sender)
	{
		StartCoroutine(DoTest());
	}
	
	public virtual IEnumerator DoTest()
	{
		yield return StartCoroutine(FlipScreenIGCS());
		yield return RealTime.Inst.WaitForSeconds(2);
		yield return StartCoroutine(BossIGCS());
	}
	
	public virtual void Start()
	{
		screen.sharedMaterial = new Material(screen.sharedMaterial);
		outlet.enabled = false;
		outlet.onCharged += DoBossIGCS;
		outletRenderers = outlet.GetComponentsInChildren<Renderer>();
		for ( int i = 0; i < outletRenderers.Length; i++ )
		{
			outletRenderers[i].sharedMaterial = new Material(outletRenderers[i].sharedMaterial);
			outletRenderers[i].sharedMaterial.color = dimColor;
		}
	}
	
	public virtual IEnumerator FlipScreenIGCS()
	{
		PauseManager.Inst.Pause();
		CordyCamera cam = Cordy.Inst.GetComponent<CordyCamera>();
		cam.PushAttribs(null);
		cam.SetAttrib( cameraAttribs );
		Cordy.Inst.GetComponentInChildren<CordySFX>().charge.Play();
		StartCoroutine(FX.PowerUpChasis(screen.sharedMaterial));
		yield return RealTime.Inst.WaitForSeconds(spiralZap.duration);
		float t = 0;
		// t grows by real delta time, so the fade lasts about one second; the last colour set is
		// just short of pure white.
		while ( t < 1 )
		{
			for ( int i = 0; i < outletRenderers.Length; i++ ) outletRenderers[i].sharedMaterial.color = Color.Lerp(dimColor, Color.white, t);
			yield return null;
			t += RealTime.DeltaTime;
		}
		cam.PopAttribs(null);
		PauseManager.Inst.Unpause();
		outlet.enabled = true;
	}
	
	public virtual IEnumerator BossIGCS()
	{
		PauseManager.Inst.Pause();
		CordyCamera cam = Cordy.Inst.GetComponent<CordyCamera>();
		cam.PushAttribs(null);
		cam.SetAttrib( flourishAttribs );
		StartCoroutine(FX.FlashScreen( screen.sharedMaterial, null ));
		// The shortening persists on the component, so each run scales it again: 1s becomes 0.7s,
		// then 0.49s.
		spiralZap.duration *= 0.7f;
		yield return RealTime.Inst.WaitForSeconds(0.5f);
		spiralZap.GetComponent<Helix>().invertDirection = true;
		spiralZap.Zap(null);
		yield return RealTime.Inst.WaitForSeconds(0.75f*spiralZap.duration);
		secondarySparks.Zap(null);
		yield return RealTime.Inst.WaitForSeconds(1.1f);
		secondarySparks.Zap(null);
		yield return RealTime.Inst.WaitForSeconds(0.8f);
		secondarySparks.Zap(null);
		yield return RealTime.Inst.WaitForSeconds(0.2f);
		thirdSparks.Zap(null);
		// The door shot clones the flourish attributes, retargets them at the door joint and uses
		// slow rotation easing.
		CordyCamera.Attribs otherAttribs = flourishAttribs.Clone();
		otherAttribs.target = doorJoint;
		otherAttribs.position.y = 6;
		otherAttribs.position.z += 2;
		otherAttribs.lookAt.y = 3;
		otherAttribs.rotationEasing = 0.05f;
		doorSparks.Zap(null);
		cam.SetAttrib( otherAttribs );
		yield return RealTime.Inst.WaitForSeconds(0.8f);
		StartCoroutine(DoRotor( rotor1, -20 ));
		StartCoroutine(DoRotor( rotor2, 20 ));
		yield return RealTime.Inst.WaitForSeconds(0.5f);
		yield return StartCoroutine(DoDoorSpline());
		yield return RealTime.Inst.WaitForSeconds(0.5f);
		Door outDoor = doorJoint.GetComponentInChildren<Door>();
		outDoor.Open(null);
		yield return RealTime.Inst.WaitForSeconds(0.75f);
		cam.PopAttribs(null);
		PauseManager.Inst.Unpause();
	}
	
	public virtual IEnumerator DoRotor( Transform joint, float degrees )
	{
		float t = 0;
		// Turns the joint by degrees per second about local z for about 1.5 seconds, so 20 gives
		// roughly 30 degrees.
		while ( t < 1.5f )
		{
			joint.localRotation *= Quaternion.AngleAxis(degrees*RealTime.DeltaTime, Vector3.forward);
			yield return null;
			t += RealTime.DeltaTime;
		}
	}
	
	public virtual IEnumerator DoDoorSpline()
	{
		// offset keeps the joint's placement relative to the spline start, so the spline supplies
		// only the path shape.
		Vector3 offset = doorJoint.position - doorSpline.GetPositionAt(0);
		float t = 0;
		while ( t < 4 )
		{
			// Over four seconds lt runs from 0 to 1 while the door yaws up to 90 degrees; after
			// the loop the position snaps to the spline end.
			float lt = t/4f;
			doorJoint.position = doorSpline.GetPositionAt( lt ) + offset;
			doorJoint.localRotation = Quaternion.AngleAxis(90*lt, Vector3.up);
			yield return null;
			t += RealTime.DeltaTime;
		}
		doorJoint.position = doorSpline.GetPositionAt( 1 ) + offset;
	}

	public virtual void Main () {
	}
}
