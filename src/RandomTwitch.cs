/*
 * Gives its rigidbody a torque in a random direction, with a strength between twitchForceMin and
 * twitchForceMax, after a random wait between timeMinimum and timeMaximum; each Twitch schedules
 * the next.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]  
public class RandomTwitch : MonoBehaviour {
    public float timeMinimum = 1.0f;
    public float timeMaximum = 3.0f;
    public float twitchForceMin = 1000f;
    public float twitchForceMax = 1500f;

	// Use this for initialization
	void Start () {
        Invoke("Twitch", Random.Range(timeMinimum, timeMaximum));
	}

    void Twitch() {
        rigidbody.AddTorque(Random.onUnitSphere * Random.Range(twitchForceMin, twitchForceMax));
        Invoke("Twitch", Random.Range(timeMinimum, timeMaximum));
    }
}
