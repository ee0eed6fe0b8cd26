using UnityEngine;

/// <summary>
/// Base of the parts that call handlers of the form X (Dispatcher sender).
/// </summary>
public class Dispatcher : MonoBehaviour
{
}
