/*
 * Removes its own component in Awake; nothing here reads timeScale.
 */
using UnityEngine;

public class DebugTimeControl : MonoBehaviour {
    public float timeScale = 1;

    void Awake() {
        Destroy(this);
    }
}
