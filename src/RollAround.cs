/*
 * Rolls a rigidbody along the camera's forward and right directions, flattened to the ground
 * plane, but only while it is touching something.
 */
using UnityEngine;

public class RollAround : MonoBehaviour {
    private bool grounded;

    public float power = 10.0f;
    public float drag = 2.0f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
    }

    void FixedUpdate() {
        // OnCollisionStay sets grounded and the end of every physics step clears it, so it holds
        // only for steps with a current contact.
        if (grounded) {
            Vector3 v = Camera.main.transform.TransformDirection(Vector3.forward);
            v.y = 0;
            v = v.normalized;
            Vector3 forwardPower = v*Input.GetAxis("Vertical")*power;
            rigidbody.AddForce(forwardPower);

            Vector3 u = Camera.main.transform.TransformDirection(Vector3.right);
            u.y = 0;
            u = u.normalized;
            Vector3 rightPower = u*Input.GetAxis("Horizontal")*power;
            rigidbody.AddForce(rightPower);

            // With no movement input the body slows by drag; while it is being steered or is in
            // the air, drag is zero.
            if(Mathf.Approximately(Input.GetAxis("Horizontal"), 0) && Mathf.Approximately(Input.GetAxis("Vertical"), 0)) {
                rigidbody.drag = drag;
            } else {
                rigidbody.drag = 0f;
            }

            if (Input.GetButton ("Jump")) {
                rigidbody.AddForce (Vector3.up * 100);
            }
		} else {
			rigidbody.drag = 0;
		}
		
		grounded = false;
	}

    void OnCollisionStay() {
        grounded = true;
    }
}
