using UnityEngine;

/// <summary>
/// A thrown pie; it scores until it touches the ground, and once per clown.
/// </summary>
public class DeliciousPie : MonoBehaviour {
    public bool scoringActive = true;
    public RagdollController lastRC;
    private Collider[] initialIgnore;

    /// <summary>
    /// Collisions with these colliders stay off for a fifth of a second, then ClearIgnore turns them
    /// back on.
    /// </summary>
    public void setIgnoreList(Collider[] initialIgnore) {
        this.initialIgnore = initialIgnore;
        Invoke("ClearIgnore", 0.2f);
    }

    void ClearIgnore() {
        foreach (Collider c in initialIgnore) {
            Physics.IgnoreCollision(c, collider, false);
        }
    }

    void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.tag == "Ground") {
            scoringActive = false;
        }
    }
}
