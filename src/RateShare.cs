/*
 * Asks for a store rating on a launch counter kept in PlayerPrefs, and lets the player share the
 * game through an Android send intent. Start shows rateUsScreen once RateCount reaches 6 and then
 * resets the count. GoToGamePage calls noRateScreen, and noRateScreen sets RateOff, which stops
 * both the counting and the prompt.
 */
using UnityEngine;

public class RateShare : MonoBehaviour {
	
	private string gameLink;
	public GameObject rateUsScreen;
	private string body; private string url;
	private string subject = "Free Fall";
	
	public void Start()
	{
		if (!PlayerPrefs.HasKey ("RateCount")) 
		{
			PlayerPrefs.SetInt("RateCount",1);
			PlayerPrefs.Save();
		}

		else
		{
			if (PlayerPrefs.GetInt("RateOff") != 1)
			{
				PlayerPrefs.SetInt("RateCount", PlayerPrefs.GetInt("RateCount")+1); 
				PlayerPrefs.Save ();
			}
		}
		
		// The first start stores 1 and the next five starts raise it to 6, so the prompt opens on
		// the sixth start. After the reset to 0 it takes six more starts to open it again.
		if (PlayerPrefs.GetInt("RateCount") >= 6 && PlayerPrefs.GetInt("RateOff") != 1) 
		{
			rateUsScreen.SetActive(true);  //Open rating screen.
			PlayerPrefs.SetInt("RateCount", 0); PlayerPrefs.Save (); //Reset the RateCount
		}
	}

	public void noRateScreen()
	{
		PlayerPrefs.SetInt ("RateOff", 1);
		PlayerPrefs.Save ();
	}

	public void GoToGamePage()
	{
		noRateScreen();

		gameLink = "market://details?id=com.Evrerel.FreeFall";
		Application.OpenURL(gameLink);
	}

	public void shareText()
	{
		body = "Check out this great little 'free fall' game, get it at https://play.google.com/store/apps/details?id=com.Evrerel.FreeFall";
		
		// Builds an ACTION_SEND text/plain intent with the subject and body through the Java
		// bridge, then starts it from Unity's current activity.
		AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call ("startActivity", intentObject);
		
	}
}
