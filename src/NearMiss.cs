/*
 * Near-miss trigger that tracks how many Env colliders overlap it. It reports that count, with
 * pointMultiVal and hitZoneNumber, to PlayerControl on each physics step of overlap and again on
 * each exit.
 */
using UnityEngine;

public class NearMiss : MonoBehaviour {

    public int pointMultiVal;
    public int hitZoneNumber;
    int missPoints;
    int colliderCount;

    PlayerControl playerControlScript;

    // Use this for initialization
    void Start()
    {
        colliderCount = 0;
        playerControlScript = FindObjectOfType<PlayerControl>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other) {

        if (other.gameObject.CompareTag("Env"))
        {
            // Enter and exit keep colliderCount equal to the number of overlapping Env colliders,
            // so after the last one leaves, the exit call passes 0.
            colliderCount += 1;
        }

    }

    void OnTriggerStay(Collider other) {

        if (other.gameObject.CompareTag("Env"))
        {
            // OnTriggerStay runs once per overlapping collider, so with two Env colliders inside,
            // NearMiss is called twice per step, each time with a count of 2.
            playerControlScript.NearMiss(pointMultiVal, hitZoneNumber, colliderCount);
        }

    }

    void OnTriggerExit (Collider other) {

        if (other.gameObject.CompareTag("Env"))
        {
            colliderCount -= 1;

            playerControlScript.NearMiss(pointMultiVal, hitZoneNumber, colliderCount);
        }
    }
}
