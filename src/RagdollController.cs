/*
 * Drives one thrown clown ragdoll. On start it walks the whole transform hierarchy, records every
 * rigidbody, gives each body part except the hat a RagdollPiece and a random upward launch. The
 * pieces send their collisions back here, where per-ragdoll flags decide which score ScoreManager
 * receives. The spawner calls setIgnoreList right after instantiation, so collisions with a set of
 * colliders are off at first.
 */
using UnityEngine;
using System.Collections;

public class RagdollController : MonoBehaviour {
    public Joint hatJoint;
    public ParticleEmitter particlesPie;
    private bool pieFirstHit;
    private bool groundHit;
    private bool backdropHit;
    private bool ballHit;
    public int throwForce = 1400;
    private ArrayList rigidPieces = new ArrayList();
    private AudioSource audioPlay;
    private Collider[] initialIgnore;

    // Use this for initialization
    void Start () {
        InitializePiece(transform);

        audioPlay = GetComponentInChildren(typeof(AudioSource)) as AudioSource;

        audioPlay.PlayOneShot(SoundManager.instance.getLaunchSound());
    }

    void InitializePiece(Transform start) {
        if(start.rigidbody != null) {
            rigidPieces.Add(start.rigidbody);
        }

        // The hat is recorded in rigidPieces but gets no RagdollPiece, no Clown tag and no launch
        // force.
        if(start.rigidbody != null && start.name != "surface_hat") {
            RagdollPiece rp = start.gameObject.AddComponent("RagdollPiece") as RagdollPiece;
            rp.rc = this;
            start.gameObject.tag = "Clown";

            // Y is fixed at 2, so the normalized throw is mostly upward: for example (1, 2, 0)
            // becomes about (0.447, 0.894, 0), and times throwForce 1400 gives about (626, 1252,
            // 0).
            float throwX = Random.Range(-1f, 1f);
            float throwY = 2f;
            float throwZ = Random.Range(-0.1f, 0.2f);
            Vector3 throwVector = new Vector3(throwX, throwY, throwZ);
            throwVector = throwVector.normalized;

            start.rigidbody.AddForce(throwVector*throwForce);
        }

        foreach (Transform t in start) {
            InitializePiece(t);
        }
    }

    void DeleteRagdoll() {
        Destroy(gameObject);
    }

    /// <summary>
    /// Turns collisions with the given colliders back on for every recorded piece after 2 seconds.
    /// </summary>
    public void setIgnoreList(Collider[] initialIgnore) {
        this.initialIgnore = initialIgnore;
        Invoke("ClearIgnore", 2.0f);
    }

    void ClearIgnore() {
        foreach (Rigidbody r in rigidPieces) {
            foreach (Collider c in initialIgnore) {
                Physics.IgnoreCollision(c, r.collider, false);
            }
        }
    }

    /// <summary>
    /// lastRC holds the ragdoll this pie last struck, so further contacts of the same pie with
    /// other pieces of this clown score nothing.
    /// </summary>
    public void CollidePie(Collision collision) {
        DeliciousPie dp = collision.gameObject.GetComponent(typeof(DeliciousPie)) as DeliciousPie;
        if(dp == null) {
            return;
        }

        if(dp.scoringActive == false) {
            return;
        }

        if(dp.lastRC != this) {
            // The first pie before any ground contact scores 10, later pies while still airborne
            // score 2, and any pie after the ground scores 1.
            if(pieFirstHit == false && groundHit == false) {
                ScoreManager.instance.scoreEvent(collision.contacts[0].point, 10, "+10 Air Hit");
            } else if (pieFirstHit == true && groundHit == false) {
                ScoreManager.instance.scoreEvent(collision.contacts[0].point, 2, "+2 Air Combo");
            } else {
                ScoreManager.instance.scoreEvent(collision.contacts[0].point, 1, "+1 Ground Hit");
            }

            // From the second scoring pie on, the hat is unparented and its joint destroyed;
            // afterwards hatJoint compares equal to null, so this happens once.
            if(pieFirstHit == true && hatJoint != null) {
                hatJoint.transform.parent = null;
                Destroy( hatJoint );
            }

            pieFirstHit = true;

            audioPlay.PlayOneShot(SoundManager.instance.getHitSound());

            StartCoroutine("spawnParticles", collision.contacts[0].point);
        }
        dp.lastRC = this;
    }

    /// <summary>
    /// Creates seven emitters 0.1 seconds apart, and each one stops emitting 0.1 seconds after it
    /// was created.
    /// </summary>
    IEnumerator spawnParticles(Vector3 position) {
        for(int i=0; i<7; ++i) {
            ParticleEmitter pe = Instantiate(particlesPie, position, Quaternion.identity) as ParticleEmitter;
            yield return new WaitForSeconds(0.1f);
            pe.emit = false;
        }
    }

    public void CollideStatic(Collision collision) {
        groundHit = true;
    }

    public void CollideBackdrop(Collision collision) {
        // The back slam scores 5 only once, and only before the clown has touched the ground.
        if(backdropHit == false && groundHit == false) {
            ScoreManager.instance.scoreEvent(collision.contacts[0].point, 5, "+5 Back Slam");
            audioPlay.PlayOneShot(SoundManager.instance.getHitSound());
        }

        backdropHit = true;
    }

    public void CollideBall(Collision collision) {
        if(ballHit == false) {
            ScoreManager.instance.scoreEvent(collision.contacts[0].point, 2, "+2 Ball Hit");
            audioPlay.PlayOneShot(SoundManager.instance.getHitSound());
        }

        ballHit = true;
    }

    public void CollideClown(Collision collision) {
        print("Clown collide!");
    }
}
