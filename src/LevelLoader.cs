/*
 * Moves between scenes by build index and quits the app on Escape. Going home from a game first
 * records a new best score and submits it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour {

    GPGSHelper GPGSScript;

	// Use this for initialization
	void Start () {

        GPGSScript = FindObjectOfType<GPGSHelper>();
        
	}
	
	// Update is called once per frame
	void Update ()
    {
	    if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
	}

    public void LoadHome ()
    {
        // A PlayerControl only exists during play, so the score save is skipped when LoadHome is
        // called from menus.
        if (FindObjectOfType<PlayerControl>() != null)
        {
            // The run score is speedScore plus nearMissScore. GetInt returns 0 for a missing key,
            // so any positive score sets the first best.
            if (PlayerPrefs.GetInt("ScoreBest") < FindObjectOfType<PlayerControl>().speedScore + FindObjectOfType<PlayerControl>().nearMissScore)
            {
                PlayerPrefs.SetInt("ScoreBest", FindObjectOfType<PlayerControl>().speedScore + FindObjectOfType<PlayerControl>().nearMissScore);
            }

            PlayerPrefs.Save();

            // The stored best is submitted, not this run's score, and only if a GPGSHelper was
            // found at Start.
            if (GPGSScript != null)
            {
                GPGSScript.AddScoreToLeaderBoard(PlayerPrefs.GetInt("ScoreBest"));
            }
        }

        SceneManager.LoadScene(0);
    }

    public void LoadGame ()
    {
        SceneManager.LoadScene(1);
    }

    public void LoadWaredrobe()
    {
        SceneManager.LoadScene(2);
    }
}
