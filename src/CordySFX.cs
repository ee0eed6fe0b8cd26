/*
 * Holds one AudioSource, charge, set from outside, with no behaviour of its own.
 */
using UnityEngine;

public class CordySFX : MonoBehaviour
{
	public AudioSource charge;
}
