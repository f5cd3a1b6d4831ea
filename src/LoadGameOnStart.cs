using UnityEngine;

public class LoadGameOnStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Jumps straight to the game scene; a LevelLoader must exist in this scene.
        FindObjectOfType<LevelLoader>().LoadGame();
	}
}
