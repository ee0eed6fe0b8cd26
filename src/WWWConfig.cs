using System.Collections;
using UnityEngine;

/// <summary>
/// Holds the loaded config's keys and values.
/// </summary>
public class WWWConfig : Dispatcher {
    public Hashtable data = new Hashtable();
}
