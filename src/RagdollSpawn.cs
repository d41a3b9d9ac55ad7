/*
 * Handles one round of play. A left click throws a pie from just below the camera toward the
 * clicked point, and R reloads the game level. StartRagdolls starts a coroutine that spawns the
 * requested number of clowns. Pies and clowns have collisions with the configured collider lists
 * turned off when they are created, and each passes its list on so the collisions can be turned
 * back on later.
 */
using UnityEngine;
using System.Collections;

public class RagdollSpawn : MonoBehaviour {
    public Transform newObject;
    public Transform spawnPosition;
    public Transform pie;
    public bool firingEnabled;
    public bool firingEnabledOn;
    private int count;
    private float delay;
    public Collider[] pieInitialIgnore;
    public Collider[] clownInitialIgnore;
    public GUIElement[] pieClickIgnore;

    // Use this for initialization
    void Start () {
        LevelNormalSkeet lns = FindObjectOfType(typeof(LevelNormalSkeet)) as LevelNormalSkeet;
        lns.startLevel();
        firingEnabled = false;
    }
	
	// Update is called once per frame
	void Update () {
        if(firingEnabled && Input.GetMouseButtonDown(0) && ScoreManager.instance.getPiesRemaining() > 0) {
            bool skip = false;

            GUILayer guiLayer = Camera.mainCamera.GetComponent(typeof(GUILayer)) as GUILayer;
            GUIElement guiElement = guiLayer.HitTest(Input.mousePosition);
            // A click whose hit-test lands on any listed GUI element throws no pie.
            foreach(GUIElement e in pieClickIgnore) {
                if(guiElement == e) {
                    skip = true;
                }
            }

            if(!skip) {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                // The pie starts half a unit below the camera and faces the point 5 units along
                // the click ray. It is then pushed along its own forward axis, with a random spin
                // of up to ±1000 around that axis and ±100 around the other two.
                Vector3 pos = Camera.main.transform.position-new Vector3(0f, 0.5f, 0f);
                Transform newPie = Instantiate(pie, pos, Camera.main.transform.rotation) as Transform;
                newPie.LookAt(ray.GetPoint(5.0f));
                newPie.rigidbody.AddRelativeForce(new Vector3(0,0,2000), ForceMode.Acceleration);
                newPie.rigidbody.AddRelativeTorque(new Vector3(Random.Range(-100f,100f),Random.Range(-100f,100f),Random.Range(-1000f,1000f)), ForceMode.Impulse);
                foreach(Collider c in pieInitialIgnore) {
                    Physics.IgnoreCollision(newPie.rigidbody.collider, c);
                }

                DeliciousPie dp = newPie.GetComponent(typeof(DeliciousPie)) as DeliciousPie;
                if (dp) {
                    dp.setIgnoreList(pieInitialIgnore);
                }

                ScoreManager.instance.firePie();
            }
        }

        if(Input.GetKeyDown("r")) {
            Game.LoadLevel(GameLevel.Game);
        }

        // This is applied at the end of Update, so the frame in which the latch is first seen does
        // not fire yet.
        if(firingEnabledOn == true) {
            firingEnabledOn = false;
            firingEnabled = true;
        }
    }

    IEnumerator SpawnRagdolls() {
        // The first clown appears 0.8 seconds after the start and then one every delay seconds,
        // each shifted up to 3 units left or right of spawnPosition.
        yield return new WaitForSeconds(0.8f);

        for(int i=0; i<count; ++i) {
            Vector3 pos = spawnPosition.position;
            pos.x += Random.Range(-3f, 3f);

            Transform clownObj = Instantiate(newObject, pos, spawnPosition.rotation) as Transform;

            SetupRagdollIgnore(clownObj);

            RagdollController rc = clownObj.GetComponent(typeof(RagdollController)) as RagdollController;
            if(rc) {
                rc.setIgnoreList(clownInitialIgnore);
            }

            yield return new WaitForSeconds(delay);
        }
    }

    void SetupRagdollIgnore(Transform start) {
        Rigidbody rigidbod = start.rigidbody;
        if(rigidbod) {
            Collider myCollider = rigidbod.collider;
            foreach(Collider col in clownInitialIgnore) {
                Physics.IgnoreCollision(myCollider, col);
            }
        }

        foreach(Transform t in start) {
            SetupRagdollIgnore(t);
        }
    }

    public void StartRagdolls(int count, float delay) {
        this.count = count;
        this.delay = delay;

        StartCoroutine("SpawnRagdolls");
        firingEnabledOn = true;
    }
}
