/*
 * Each frame writes the signed-in social user's name to this object's UI Text, or "not logged in"
 * while that name is empty.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
public class GPGSUserText : MonoBehaviour {

    void Start()
    {
        
    }

    void Update()
    {
        if (Social.localUser.userName != string.Empty)
        {
            GetComponent<Text>().text = "User - " + Social.localUser.userName;
        }
        else
        {
            GetComponent<Text>().text = "not logged in";
        }
    }
}
