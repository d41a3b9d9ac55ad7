using UnityEngine;

/// <summary>
/// Blurs its camera's picture while enabled; drawing the blur is the renderer's part.
/// </summary>
public class CameraBlur : MonoBehaviour {
    public void TurnOn() {
        enabled = true;
    }

    public void TurnOff() {
        enabled = false;
    }
}
