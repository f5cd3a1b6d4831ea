/*
 * Trigger zone around the player that reports to the scene's PlayerControl. Leaving an Env or
 * Tunnel collider scores a close call worth pointsVal. Entering a collectable scores it and
 * removes it.
 */
using UnityEngine;

public class CloseCall : MonoBehaviour {

    public int pointsVal;
    public int hitZoneNumber;

    PlayerControl playerControlScript;

	// Use this for initialization
	void Start () {
        // The PlayerControl is looked up once here, so the trigger callbacks below rely on it
        // existing when this object starts.
        playerControlScript = FindObjectOfType <PlayerControl>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerExit(Collider other) {

        if (other.gameObject.CompareTag("Env") || other.gameObject.CompareTag("Tunnel")) {

            playerControlScript.CloseCall(pointsVal);

        }
    }

    void OnTriggerEnter (Collider other) {

        if (other.gameObject.CompareTag("CollectableA"))
        {
            playerControlScript.CollectableHit(3);

            // Destroying the collectable keeps it from firing this trigger again. CollectableA
            // passes 3 and CollectableB passes 6.
            Destroy(other.gameObject);
        }

        if (other.gameObject.CompareTag("CollectableB"))
        {
            playerControlScript.CollectableHit(6);

            Destroy(other.gameObject);
        }
    }
}
