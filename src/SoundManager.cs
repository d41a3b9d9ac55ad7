using UnityEngine;

/// <summary>
/// Scene-wide source of randomly chosen launch and hit clips.
/// </summary>
public class SoundManager : MonoBehaviour {
    private static SoundManager s_Instance = null;

    public AudioClip[] soundsHit;
    public AudioClip[] soundsLaunch;

    // This defines a static instance property that attempts to find the manager object in the scene and
    // returns it to the caller.
    public static SoundManager instance {
        get {
            if (s_Instance == null) {
                s_Instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;
                if (s_Instance == null)
                    Debug.Log("couldn't find a SoundManager");
            }
            return s_Instance;
        }
    }

    // Ensure that the instance is destroyed when the game is stopped in the editor.
    void OnApplicationQuit() {
        s_Instance = null;
    }

    // Runs on startup
    void Awake() {
    }

    // Update is called once per frame
    void Update() {
    }

    public void playLaunch(Vector3 position) {
        AudioSource.PlayClipAtPoint(getLaunchSound(), position);
    }

    public void playHit(Vector3 position) {
        AudioSource.PlayClipAtPoint(getHitSound(), position);
    }

    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so every index is valid; an empty
    /// array throws.
    /// </summary>
    public AudioClip getLaunchSound() {
        return soundsLaunch[Random.Range(0, soundsLaunch.Length)];
    }

    public AudioClip getHitSound() {
        return soundsHit[Random.Range(0, soundsHit.Length)];
    }
}
