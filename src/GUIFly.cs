using UnityEngine;

/// <summary>
/// Flies its GUI object, children with it, between its place on the screen and offset away from
/// it; Fly(true) brings it in, Fly(false) sends it out.
/// </summary>
public class GUIFly : MonoBehaviour {
    public bool shown = true;
    public Vector3 offset = new Vector3(0f, -0.5f, 0f);
    public float time = 0.5f;
    private Vector3 place;
    private float away;

    void Start() {
        place = transform.position;
        away = shown ? 0f : 1f;
        transform.position = place + offset * away;
    }

    void Fly(bool show) {
        shown = show;
    }

    void Update() {
        away = Mathf.Clamp01(away + (shown ? -1f : 1f) * Time.deltaTime / time);
        transform.position = place + offset * away;
    }
}
