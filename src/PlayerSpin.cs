/*
 * Spins its object about the local Y axis at spinSpeed degrees per second, accumulating the angle
 * every frame.
 */
using UnityEngine;

public class PlayerSpin : MonoBehaviour {

	private float playerRot;
	public float spinSpeed;

	void Start () {
	
	}

	void Update () {
		playerRot += Time.deltaTime * spinSpeed;
		transform.localEulerAngles = new Vector3 (0, playerRot, 0);
	}
}
