using UnityEngine;

public class Mathfx {
    /// <summary>
    /// Eases from start to end as value runs from 0 to 1, slow at both ends.
    /// </summary>
    public static float Hermite(float start, float end, float value) {
        return Mathf.Lerp(start, end, value * value * (3.0f - 2.0f * value));
    }
}
