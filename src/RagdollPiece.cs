/*
 * Forwards each collision of one ragdoll body part to the controller in rc, picked by the other
 * object's tag; tags outside these cases are ignored.
 */
using UnityEngine;

public class RagdollPiece : MonoBehaviour {
    public RagdollController rc;

    void OnCollisionEnter(Collision collision) {
        switch (collision.gameObject.tag) {
            case "Clown":
                RagdollPiece rp = collision.gameObject.GetComponent(typeof(RagdollPiece)) as RagdollPiece;
                // Only pieces that belong to a different ragdoll are reported.
                if(rp.rc != rc) {
                    rc.CollideClown(collision);
                }
                break;

            case "Pie":
                rc.CollidePie(collision);
                break;
    
            case "Ground":
                rc.CollideStatic(collision);
                break;

            case "Backdrop":
                rc.CollideBackdrop(collision);
                break;

            case "Ball":
                rc.CollideBall(collision);
                break;
        }
    }
}
