/*
 * When a zap message arrives, runs a timed finale and then loads the Title level. It waits one
 * second, then polls each frame until the player singleton and its input and camera components
 * exist. It then starts the petal, star, laser and spin coroutines together, plays the power-up
 * sound, and leaves for Title once all four have ended.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class PlanetCore : MonoBehaviour
{
	public Transform flowerRotor;
	public Transform flowerPetalsParent;
	public ParticleEmitter starParticles;
	public GameObject laserCannonFX;
	public AudioSource powerupSFX;
	public float spinDuration = 2f;
	public float maxSpinRate = -120f;
	public float petalSlowness = 0.97f;
	public float delayBetweenPetals = 0.2f;
	public bool reversePetalOrder;
	public int firstPetal = 1;
	public float starDelay = 2f;
	private float starIncreaseRate = 6f;
	private float starIncreaseDuration = 3f;
	public float laserCannonDelay = 2f;
	private CordyInput input;
	private CordyCamera cordyCamera;

	public virtual void OnZap(Dispatcher sender)
	{
		StartCoroutine(FlowerPower());
	}

	public virtual IEnumerator FlowerPower()
	{
		Time.timeScale = 1f;
		yield return new WaitForSeconds(1f);
		Cordy cordy = Cordy.Inst;
		while (cordy == null)
		{
			yield return null;
			cordy = Cordy.Inst;
		}
		input = cordy.GetComponent<CordyInput>();
		while (input == null)
		{
			yield return null;
			input = cordy.GetComponent<CordyInput>();
		}
		cordyCamera = cordy.GetComponent<CordyCamera>();
		while (cordyCamera == null)
		{
			yield return null;
			cordyCamera = cordy.GetComponent<CordyCamera>();
		}
		Coroutine coro1 = StartCoroutine(AnimatePetals());
		Coroutine coro2 = StartCoroutine(AnimateStars());
		Coroutine coro3 = StartCoroutine(AnimateLaserCannon());
		Coroutine coro4 = StartCoroutine(AnimateRotation());
		if (Jukebox.Inst == null || Jukebox.Inst.IsMusicEnabled)
		{
			powerupSFX.Play();
		}
		// The four coroutines run at the same time, so this chain of waits lasts as long as the
		// slowest one.
		yield return coro1;
		yield return coro2;
		yield return coro3;
		yield return coro4;
		Time.timeScale = 1f;
		ResultUI.Inst.forceHideResultScreen = false;
		MetagameHelper.Inst.GoToLevel("Title");
	}

	public virtual IEnumerator AnimateRotation()
	{
		float time = 0;
		while (time < spinDuration)
		{
			// The spin rate follows a sine over spinDuration, so it is zero at the start and end.
			// With spinDuration 2 and time 1, the factor is sin(pi/2) = 1, giving the full -120
			// degrees per second.
			flowerRotor.Rotate(new Vector3(0, Time.deltaTime * maxSpinRate * Mathf.Sin(3.14159f * time / spinDuration), 0));
			time += Time.deltaTime;
			yield return null;
		}
	}

	public virtual IEnumerator AnimateLaserCannon()
	{
		yield return new WaitForSeconds(laserCannonDelay);
		laserCannonFX.active = true;
	}

	public virtual IEnumerator AnimateStars()
	{
		starParticles.gameObject.active = true;
		yield return new WaitForSeconds(starDelay);
		starParticles.GetComponent<ParticleRenderer>().maxParticleSize = 0.4f;
		float time = 0;
		while (time < starIncreaseDuration)
		{
			// Both sizes grow in a straight line. At the default rate of 6 per second for 3
			// seconds, each size gains about 18.
			starParticles.minSize += Time.deltaTime * starIncreaseRate;
			starParticles.maxSize += Time.deltaTime * starIncreaseRate;
			time += Time.deltaTime;
			yield return null;
		}
	}

	public virtual IEnumerator AnimatePetals()
	{
		int numPetals = 0;
		// Counts the children named petal1, petal2 and so on, up to the first missing one. With
		// five petals the loop exits at 6, which the decrement then turns into 5.
		while (++numPetals < 9000)
		{
			if (flowerPetalsParent.Find("petal" + numPetals) == null)
			{
				break;
			}

		}

		numPetals--;
		for (int i = 1; i <= numPetals; ++i)
		{
			yield return new WaitForSeconds(delayBetweenPetals);
			int ii = i;
			if (reversePetalOrder)
			{
				// In reverse order, i = 1 maps to the last petal.
				ii = numPetals - (ii - 1);
			}

			// Shifts the sequence so it starts at firstPetal and wraps around. With 5 petals and
			// firstPetal 3, ii = 4 gives (3 + 2) % 5 + 1 = 1.
			int j = ((ii - 1 + (firstPetal - 1)) % numPetals) + 1;
			Transform petal = flowerPetalsParent.Find("petal" + j);
			if (petal == null)
			{
				yield break;
			}

			StartCoroutine(AnimatePetal(petal));
		}
	}

	public virtual IEnumerator AnimatePetal(Transform petal)
	{
		Quaternion initialRotation = petal.localRotation;
		Quaternion targetRotation = initialRotation * Quaternion.AngleAxis(90f, Vector3.right);
		float amt = 1;
		while (amt > 0.0001f)
		{
			// Scaling the exponent by frame time makes the decay independent of frame rate. With
			// 0.97, about 0.16 of amt remains after one second.
			amt *= Mathf.Pow(petalSlowness, Time.deltaTime * 60f);
			float smoothedAmt = Mathf.Sin(amt * 3.14159f * 0.5f);
			petal.localRotation = Quaternion.Slerp(targetRotation, initialRotation, smoothedAmt);
			yield return null;
		}
		// Snaps the petal to the exact target, because the loop stops just short of it.
		petal.localRotation = targetRotation;
	}

	public virtual void Main()
	{
	}
}
