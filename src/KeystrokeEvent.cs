/*
 * Raises onKeyDown with itself as sender on the frame the key is pressed.
 */
using UnityEngine;
using UnityEngine.Events;
public class KeystrokeEvent : Dispatcher
{
    public KeyCode key;
    public event Callback onKeyDown; 

    void Update()
    {
        if (Input.GetKeyDown(key) && onKeyDown != null) onKeyDown(this);
    }
}
