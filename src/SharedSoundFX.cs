/*
 * Play sets the volume of this object's AudioSource and starts it.
 */
using UnityEngine;

public class SharedSoundFX : MonoBehaviour
{
	public virtual void Play (float volume)
	{
		AudioSource source = GetComponent<AudioSource>();
		source.volume = volume;
		source.Play();
	}
}
