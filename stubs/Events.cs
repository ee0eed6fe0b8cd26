// Stand-in for the Unity engine's UnityEngine.Events namespace, which a script imports and does not use.
namespace UnityEngine.Events;

public class UnityEvent { }
