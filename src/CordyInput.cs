/*
 * An empty behaviour with no fields or methods, so it does nothing per frame.
 */
using UnityEngine;

public class CordyInput : MonoBehaviour
{
}
