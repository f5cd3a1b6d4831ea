/*
 * Destroys its own object as soon as its trigger touches anything tagged Env or Tunnel.
 */
using UnityEngine;

public class CollectableSpawnCheck : MonoBehaviour {


	
	void Start () {
	
	}
	
	void Update () {

	}

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.CompareTag ("Env") || other.gameObject.CompareTag ("Tunnel")) {
			Destroy(gameObject);
			Debug.Log("inside!!");		
		}
	}
}
