using UnityEngine;

/// <summary>
/// A button on a GUITexture: follows ButtonState from the mouse and, when released while armed,
/// sends its message by name to its target.
/// </summary>
public class GUIButton : MonoBehaviour {
    public GameObject target;
    public string message;
    public ButtonState state = ButtonState.normal;

    void OnMouseEnter() {
        state = ButtonState.hover;
    }

    void OnMouseExit() {
        state = ButtonState.normal;
    }

    void OnMouseDown() {
        state = ButtonState.armed;
    }

    void OnMouseUp() {
        if (state == ButtonState.armed) {
            state = ButtonState.hover;
            target.SendMessage(message);
        }
    }
}
