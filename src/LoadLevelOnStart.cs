/*
 * When the scene starts, finds a LevelLoader and calls LoadGame.
 */
using UnityEngine;

public class LoadLevelOnStart : MonoBehaviour {
	void Start()
	{
		FindObjectOfType<LevelLoader>().LoadGame();
	}
}
