using System.Collections;
using UnityEngine;

public static class FX
{
	/// <summary>
	/// Flashes the material white a few times in real time, then shows texture on it if one is given.
	/// </summary>
	public static IEnumerator FlashScreen (Material mat, Texture2D texture)
	{
		Color color = mat.color;
		for ( int i = 0; i < 3; i++ )
		{
			mat.color = Color.white;
			yield return RealTime.Inst.WaitForSeconds(0.1f);
			mat.color = Color.black;
			yield return RealTime.Inst.WaitForSeconds(0.1f);
		}
		mat.color = color;
		if ( texture ) mat.mainTexture = texture;
	}

	/// <summary>
	/// The colour rises from black to white over a second of real time.
	/// </summary>
	public static IEnumerator PowerUpChasis (Material mat)
	{
		for ( float t = 0; t < 1; t += RealTime.DeltaTime )
		{
			mat.color = Color.Lerp(Color.black, Color.white, t);
			yield return null;
		}
		mat.color = Color.white;
	}
}
