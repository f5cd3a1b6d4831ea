using UnityEngine;

public class LoadWaredrobeOnStart : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        // Jumps straight to the wardrobe; a LevelLoader must exist in this scene.
        FindObjectOfType<LevelLoader>().LoadWaredrobe();


    }
}
