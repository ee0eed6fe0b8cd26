using UnityEngine;

public static class Ease {
    /// <summary>
    /// Keeps slowness of the remaining turn per 1/60 s.
    /// </summary>
    public static Quaternion Towards(Quaternion current, Quaternion target, float slowness) {
        return Quaternion.Slerp(target, current, Mathf.Pow(slowness, Time.deltaTime * 60));
    }
}
