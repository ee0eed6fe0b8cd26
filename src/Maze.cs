/*
 * Runs the mountain-mover power-up as a scripted sequence that pauses the game. Start gives the
 * whole object tree one new copy of the chassis material, and gives the screen its own copy
 * showing the sleep texture. The later flash and power-up effects then work on these copies. A
 * dispatcher callback starts MountainMoverFX, which zaps the machine, flashes the screen to the
 * wake texture, may reframe the camera, blends the body up, opens the exit door and unpauses.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Maze : MonoBehaviour
{
	public ZapFX mountainMoverZapFX;
	
	public ZapFX mountainMoverLegZapFX;
	
	public Renderer mountainMoverChasis;
	
	public Renderer mountainMoverScreen;
	
	public AnimationPlayer mountainMoverPlayer;
	
	public Transform mountainMoverLookAt;
	
	public Texture2D sleepScreen;
	
	public Texture2D wakeScreen;
	
	public Material chasisMat;
	
	public Door outDoor;
	
	public AudioSource moutainMoverPowerUpSound;
	
	public CordyCamera.Attribs cameraAttribs;
	
	
	public Maze()
	{
	}
	
	public virtual void Start()
	{
		Transform rootTransform = mountainMoverChasis.transform.root;
		Renderer[] renderers = rootTransform.GetComponentsInChildren<Renderer>();
		Material mat = new Material(chasisMat);
		// Every renderer under the root gets the single shared chassis copy, not just the chassis
		// renderer; only the screen renderer is excluded.
		for ( int i = 0; i < renderers.Length; i++ )
		if ( renderers[i] == mountainMoverScreen )
		{
			Material screenMat = new Material(renderers[i].sharedMaterial);
			screenMat.mainTexture = sleepScreen;
			renderers[i].sharedMaterial = screenMat;
		}
		else
		{
			renderers[i].sharedMaterial = mat;
		}
	}

	public virtual void DoMountainMoverFX (Dispatcher sender)
	{
		StartCoroutine(MountainMoverFX());
	}

	public virtual IEnumerator MountainMoverFX ()
	{
		PauseManager.Inst.Pause();
		// The power-up sound plays when no jukebox exists or when music is enabled.
		if ( Jukebox.Inst == null || Jukebox.Inst.IsMusicEnabled ) moutainMoverPowerUpSound.Play();
		mountainMoverZapFX.Zap(null);
		mountainMoverLegZapFX.Zap(null);
		yield return RealTime.Inst.WaitForSeconds(0.25f);
		yield return StartCoroutine(FX.FlashScreen(mountainMoverScreen.sharedMaterial, wakeScreen));
		CordyCamera cam = Cordy.Inst.GetComponent<CordyCamera>();
		// One flag guards both the push and the later pop, so in voxel render mode the camera is
		// left alone and the two stay paired.
		bool shouldDoCameraStuff = SettingsMgr.Inst.Mode != RenderMode.Voxel;
		if ( shouldDoCameraStuff ) {
			cam.PushAttribs(null);
			cam.SetAttrib( cameraAttribs );
		}
		yield return RealTime.Inst.WaitForSeconds(0.5f);
		mountainMoverPlayer.BlendTo( "bodyUp" );
		StartCoroutine(FX.PowerUpChasis(mountainMoverChasis.sharedMaterial));
		yield return RealTime.Inst.WaitForSeconds(1.21f);
		mountainMoverZapFX.Zap(null);
		mountainMoverLegZapFX.Zap(null);
		yield return RealTime.Inst.WaitForSeconds(0.4f);
		mountainMoverZapFX.Zap(null);
		mountainMoverLegZapFX.Zap(null);
		yield return RealTime.Inst.WaitForSeconds(0.99f);
		mountainMoverZapFX.Zap(null);
		yield return RealTime.Inst.WaitForSeconds(2.5f);
		outDoor.Open(null);
		if ( shouldDoCameraStuff ) cam.PopAttribs(null);
		yield return RealTime.Inst.WaitForSeconds(0.5f);
		PauseManager.Inst.Unpause();
	}

	public virtual void Main () {
	}
}
