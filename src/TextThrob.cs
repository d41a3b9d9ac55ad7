/*
 * Pulses the object's scale as a factor of the scale it had at Start.
 */
using UnityEngine;

public class TextThrob : MonoBehaviour {
    private GUIText textToThrob;
    private Vector3 startScale;

    // Use this for initialization
    void Start() {
        startScale = transform.localScale;

        textToThrob = gameObject.GetComponent(typeof(GUIText)) as GUIText;
        if (textToThrob == null)
            Debug.Log("Must apply TextThrob to GUIText!");
    }
	
    // Update is called once per frame
    void Update() {
        // t runs from 0 to 1 and back every 2 seconds and feeds Mathfx.Hermite to give the scale
        // factor v.
        float t = Mathf.PingPong(Time.time * 1.0f, 1.0f);
        float v = Mathfx.Hermite(0.95f, 1.0f, t);

        transform.localScale = (startScale * v);
    }
}
