/*
 * Floating score text that rises one unit per second and destroys itself after 5 seconds.
 */
using UnityEngine;

public class TextScoreEvent : MonoBehaviour {
    void Start() {
        Invoke("DeleteSelf", 5f);
    }

	void Update () {
        transform.Translate(Vector3.up * Time.deltaTime);
    }

    void DeleteSelf() {
        Destroy(gameObject);
    }
}
