using UnityEngine;

/// <summary>
/// While enabled, moves the alpha of its GUITexture by speed per second, within 0..1; a negative
/// speed fades it out.
/// </summary>
public class FadeInText : MonoBehaviour {
    public float speed = 0.6f;

    void Update() {
        GUITexture gt = GetComponent(typeof(GUITexture)) as GUITexture;
        Color c = gt.color;
        c.a = Mathf.Clamp01(c.a + speed * Time.deltaTime);
        gt.color = c;
    }
}
