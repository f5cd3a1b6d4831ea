/*
 * Runs the play and menu scenes. Start seeds PlayerPrefs defaults (play count, per-run tallies,
 * default outfit, sound mute, how-to-play screen). Each frame then refreshes the score texts,
 * animates the fog and white overlay, and toggles pause on a fresh Jump press. Other scripts call
 * levelfinish, EndPhase and GameOver. levelfinish records progress and achievements, then calls
 * startLevel to reset the shared static state for the next tunnel. Ads, Play Games and purchases
 * go through the AdmobHandler, GPGSHelper and IAPpurchaser found in the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

public class LevelManager : MonoBehaviour
{
    public GameObject crashedScreen;
    public GameObject pausedScreen;
    public GameObject collectedMulti;
    public GameObject howToPlay;
    public Image whiteOut;
    /// <summary>
    /// hasCrashed, endPhase, paused and t are static, so they outlive scene reloads. Start and
    /// startLevel reset them each time a scene opens.
    /// </summary>
    static bool hasCrashed;
    static bool endPhase;
    public AudioSource ambientAudio;
    public Text highScoreText;
    public Text curScoreText;
    public Text collectedText;
    public Text collectedCurText;
    public Text curTunnelsText;
    PlayerControl playerControl;
    GPGSHelper GPGSScript;
    IAPpurchaser IAPpurchaserScript;
    public bool bannerOn;
    /// <summary>
    /// Mirrors the "Plays" pref and counts resets toward the next interstitial ad.
    /// </summary>
    int plays;
    public static bool paused;
    bool jumpHeld;
    /// <summary>
    /// Progress of the current fog transition from 0 to 1. It grows by deltaTime each frame, so one
    /// transition lasts about a second.
    /// </summary>
    static float t;

    // Use this for initialization
    void Start ()
    {

        Application.targetFrameRate = 30;

        playerControl = FindObjectOfType<PlayerControl>();

        GPGSScript = FindObjectOfType<GPGSHelper>();

        IAPpurchaserScript = FindObjectOfType<IAPpurchaser>();

        paused = false;

        // startLevel sets timeScale to 1, so it must run before the how-to-play check below, which
        // may set it back to 0.
        startLevel();

        if (!PlayerPrefs.HasKey("Plays")) {

            PlayerPrefs.SetInt("Plays", 0);
            PlayerPrefs.Save();

        }

        plays = PlayerPrefs.GetInt("Plays");

        // The per-run tallies restart at 0 every time this scene loads.
        PlayerPrefs.SetInt("TunnelsCurrent", 0);
        PlayerPrefs.SetInt("ScoreCurrent", 0);
        PlayerPrefs.SetInt("MissCurrent", 0);

        // playerControl is null in scenes without a player, such as the menu, so the run texts are
        // only touched when one exists.
        if (playerControl != null) {

            curTunnelsText.text = "" + 0;
                
        }

        // If any of the three outfit slots is missing, the whole default outfit is written and its
        // items are marked owned with 1.
        if (!PlayerPrefs.HasKey("HeadwearCur") || !PlayerPrefs.HasKey("ClothingCur") || !PlayerPrefs.HasKey("FootwearCur"))
        {
            PlayerPrefs.SetString("HeadwearCur", "HeadwearDefault");
            PlayerPrefs.SetString("ClothingCur", "Pyjamas");
            PlayerPrefs.SetString("FootwearCur", "FootwearDefault");

            PlayerPrefs.SetInt("HeadwearDefault", 1);
            PlayerPrefs.SetInt("UnderPants", 1);
            PlayerPrefs.SetInt("Pyjamas", 1);
            PlayerPrefs.SetInt("FootwearDefault", 1);
        }

        PlayerPrefs.Save();

        // Unless ads are removed, the banner starts hidden. showBanner puts it up on pause or
        // crash.
        if (PlayerPrefs.GetInt("AdsRemoved") != 1)
        {
            FindObjectOfType<AdmobHandler>().HideBanner();
        }

        // A missing SFXToggle reads 0, so sound starts muted. 1 unmutes the ambient source and
        // every Env object's AudioSource, and any other value leaves them as the scene set them.
        if (PlayerPrefs.GetInt("SFXToggle") == 0)
        {
            ambientAudio.mute = true;

            GameObject[] envObjects = GameObject.FindGameObjectsWithTag("Env");

            foreach (GameObject envObject in envObjects)
            {
                envObject.GetComponent<AudioSource>().mute = true;
            }
        }

        if (PlayerPrefs.GetInt("SFXToggle") == 1)
        {
            ambientAudio.mute = false;

            GameObject[] envObjects = GameObject.FindGameObjectsWithTag("Env");

            foreach (GameObject envObject in envObjects)
            {
                envObject.GetComponent<AudioSource>().mute = false;
            }
        }

        if (!PlayerPrefs.HasKey("HowTo"))
        {
            PlayerPrefs.SetInt("HowTo", 0);
            PlayerPrefs.Save();
        }

        if (howToPlay != null)
        {

            // HowTo 0 freezes time behind the how-to-play screen. HowToHide stores the value that
            // decides this on later starts.
            if (PlayerPrefs.GetInt("HowTo") == 0)
            {
                Time.timeScale = 0;
                howToPlay.SetActive(true);
            }
            else {
                howToPlay.SetActive(false);
            }
        }

    }

    // Update is called once per frame
    void Update ()
    {

        highScoreText.text = "" + PlayerPrefs.GetInt("ScoreBest");
        
        // The stored best is written only on a tunnel finish, a crash or going home, so the live
        // score shows in green once it passes it.
        if (playerControl != null && PlayerPrefs.GetInt("ScoreBest") < playerControl.speedScore + playerControl.nearMissScore)
        {
            highScoreText.text = "" + (playerControl.speedScore + playerControl.nearMissScore);
            highScoreText.color = Color.green;
        }

        collectedText.text = "" + PlayerPrefs.GetInt("CollectableCount");

        if (playerControl != null)
        {
            curScoreText.text = "" + (playerControl.speedScore + playerControl.nearMissScore);
        }

        // While CollectableCount stays above 500 and 500Reached is not 1, this request repeats
        // every frame. The same holds for the 1000 check below.
        if (PlayerPrefs.GetInt("CollectableCount") > 500 && PlayerPrefs.GetInt("500Reached") != 1) {

            GPGSScript.completeAchievement("ACHIEVEMENT_ID_COLLECTED_500");

        }

        if (PlayerPrefs.GetInt("CollectableCount") > 1000 && PlayerPrefs.GetInt("1000Reached") != 1)
        {

            GPGSScript.completeAchievement("ACHIEVEMENT_ID_COLLECTED_1000");

        }

        // endPhase picks the fog direction. false reveals the scene (fog pushed out, overlay
        // fading) and true closes it in again.
        if (endPhase == false)
        {
            fogOff();
        }

        else if (endPhase == true)
        { 
            fogOn();
        }

        if (CrossPlatformInputManager.GetAxis("Jump") == 1 && !jumpHeld) {

            pauseLevel();
        
        }

        // Holding Jump toggles the pause once, not on every frame it is held.
        jumpHeld = CrossPlatformInputManager.GetAxis("Jump") == 1;

	}

    /// <summary>
    /// Example at t = 0.5: fog spans 75 to 200.5, and the overlay alpha is Lerp(1, 0, 0.75) = 0.25.
    /// The alpha reaches 0 at t ≈ 0.67, before the fog finishes at t = 1.
    /// </summary>
    public void fogOff () {

        if (t < 1) {

            RenderSettings.fogStartDistance = Mathf.Lerp(0, 150, t);
            RenderSettings.fogEndDistance = Mathf.Lerp(1, 400, t);
            whiteOut.GetComponent<Image>().color = new Color(255, 255, 255, Mathf.Lerp(1, 0, t * 1.5f));
            t += 1 * Time.deltaTime;

        }
    }

    /// <summary>
    /// Reverse of fogOff, with the overlay alpha following t directly. At t = 0.5 the fog spans 75
    /// to 200.5 and alpha is 0.5. EndPhase must reset t first, or the t &lt; 1 guard ends it at
    /// once.
    /// </summary>
    public void fogOn() {

        if (t < 1)
        {
            RenderSettings.fogStartDistance = Mathf.Lerp(150, 0, t);
            RenderSettings.fogEndDistance = Mathf.Lerp(400, 1, t);
            whiteOut.GetComponent<Image>().color = new Color(255, 255, 255, Mathf.Lerp(0, 1, t * 1));
            t += 1 * Time.deltaTime;
        }
    }

    /// <summary>
    /// Runs on a tunnel clear. It counts the tunnel, stores this run's score parts, raises and
    /// posts ScoreBest when beaten, and requests the clear and tunnel-count achievements.
    /// startLevel then replays the fog reveal.
    /// </summary>
    public void levelfinish ()
    {
        int tunnelCur = PlayerPrefs.GetInt("TunnelsCurrent");

        curTunnelsText.text = "" + (tunnelCur + 1);

        GPGSScript.completeAchievement("ACHIEVEMENT_ID_FIRST_CLEAR");

        GPGSScript.incrementAchievement("ACHIEVEMENT_ID_CLEARS_1", 1);
        GPGSScript.incrementAchievement("ACHIEVEMENT_ID_CLEARS_2", 1);
        GPGSScript.incrementAchievement("ACHIEVEMENT_ID_CLEARS_3", 1);
        GPGSScript.incrementAchievement("ACHIEVEMENT_ID_CLEARS_4", 1);

        PlayerPrefs.SetInt("TunnelsCurrent", tunnelCur + 1);

        PlayerPrefs.SetInt("MissCurrent", FindObjectOfType<PlayerControl>().nearMissScore);

        PlayerPrefs.SetInt("ScoreCurrent", FindObjectOfType<PlayerControl>().speedScore);

        if (PlayerPrefs.GetInt("ScoreBest") < playerControl.speedScore + playerControl.nearMissScore)
        {
            PlayerPrefs.SetInt("ScoreBest", playerControl.speedScore + playerControl.nearMissScore);

            PlayerPrefs.Save();

            GPGSScript.AddScoreToLeaderBoard(PlayerPrefs.GetInt("ScoreBest"));
        }

        PlayerPrefs.Save();

        // Equality checks mean each milestone is requested only on the clear that reaches exactly
        // that count, such as the second tunnel for 2.
        if (PlayerPrefs.GetInt("TunnelsCurrent") == 2)
        {

            GPGSScript.completeAchievement("ACHIEVEMENT_ID_TUNNELS_2");

        }

        if (PlayerPrefs.GetInt("TunnelsCurrent") == 5)
        {

            GPGSScript.completeAchievement("ACHIEVEMENT_ID_TUNNELS_5");

        }

        if (PlayerPrefs.GetInt("TunnelsCurrent") == 10)
        {

            GPGSScript.completeAchievement("ACHIEVEMENT_ID_TUNNELS_10");

        }

        if (PlayerPrefs.GetInt("TunnelsCurrent") == 15)
        {

            GPGSScript.completeAchievement("ACHIEVEMENT_ID_TUNNELS_15");

        }

        if (PlayerPrefs.GetInt("TunnelsCurrent") == 20)
        {

            GPGSScript.completeAchievement("ACHIEVEMENT_ID_TUNNELS_20");

        }

        startLevel();

    }

    /// <summary>
    /// Marks the crash so unPause shows the banner instead of resuming. It opens the crashed screen
    /// and adds this run's collected count to the four collection-total achievements.
    /// </summary>
    public void GameOver ()
    {
        GPGSScript.completeAchievement("ACHIEVEMENT_ID_FIRST_GAME_OVER");

        GPGSScript.incrementAchievement("ACHIEVEMENT_ID_GAME_OVERS_1", 1);
        GPGSScript.incrementAchievement("ACHIEVEMENT_ID_GAME_OVERS_2", 1);
        GPGSScript.incrementAchievement("ACHIEVEMENT_ID_GAME_OVERS_3", 1);
        GPGSScript.incrementAchievement("ACHIEVEMENT_ID_GAME_OVERS_4", 1);

        hasCrashed = true;

        if (crashedScreen != null)
        {

            // For example, collectedCur 12 shows "+12".
            collectedCurText.text = "+" + playerControl.collectedCur;

            crashedScreen.SetActive(true);

        }

        showBanner();

        GPGSScript.incrementAchievement("ACHIEVEMENT_ID_COLLECTED_TOTAL_1", playerControl.collectedCur);
        GPGSScript.incrementAchievement("ACHIEVEMENT_ID_COLLECTED_TOTAL_2", playerControl.collectedCur);
        GPGSScript.incrementAchievement("ACHIEVEMENT_ID_COLLECTED_TOTAL_3", playerControl.collectedCur);
        GPGSScript.incrementAchievement("ACHIEVEMENT_ID_COLLECTED_TOTAL_4", playerControl.collectedCur);
        
    }

    /// <summary>
    /// Switches Update to fogOn and restarts t so the closing transition runs its full second.
    /// </summary>
    public void EndPhase () {

        endPhase = true;

        t = 0;

    }

    /// <summary>
    /// Counts restarts for the interstitial. From 0 the first three resets raise plays to 3, and
    /// the fourth shows the ad, zeroes the count, then adds 1. After that an ad shows on every
    /// third reset.
    /// </summary>
    public void resetLevel () {

        if (PlayerPrefs.GetInt("AdsRemoved") != 1)
        {
            if (plays >= 3)
            {
                FindObjectOfType<AdmobHandler>().ShowInterstitial();
                PlayerPrefs.SetInt("Plays", 0);
                PlayerPrefs.Save();
                plays = 0;
                FindObjectOfType<AdmobHandler>().RequestInterstitial();
            }

            plays += 1;
            PlayerPrefs.SetInt("Plays", plays);


        }

        PlayerPrefs.SetInt("TunnelsCurrent", 0);

        PlayerPrefs.SetInt("ScoreCurrent", 0);

        PlayerPrefs.SetInt("MissCurrent", 0);

        // This Save also stores the Plays value set above.
        PlayerPrefs.Save();

        // Reloads build index 1 for a fresh run, and the new scene's Start resets the static
        // state.
        SceneManager.LoadScene(1);
        
    }

    /// <summary>
    /// Deletes every pref, including ScoreBest, the outfit and AdsRemoved. The next Start writes
    /// the defaults again.
    /// </summary>
    public void clearLevel ()
    {
        PlayerPrefs.DeleteAll();

        PlayerPrefs.Save();

        SceneManager.LoadScene(0);
    }

    public void startLevel () {

        if (crashedScreen != null) {

            crashedScreen.SetActive(false);
        
        }

        hasCrashed = false;
        endPhase = false;
        Time.timeScale = 1;

        // Fog from 0 to 1 hides the scene until fogOff pushes it out over about a second.
        RenderSettings.fogStartDistance = 0;
        RenderSettings.fogEndDistance = 1;

        t = 0;

        whiteOut.enabled = true;

    }

    /// <summary>
    /// Toggles the pause. Update calls it on the first frame of each Jump press.
    /// </summary>
    public void pauseLevel () {

        // paused is static, so the pause state is shared with every script that reads
        // LevelManager.paused.
        if (paused == false)
        {

            Time.timeScale = 0;
            paused = true;
            pausedScreen.SetActive(true);
                showBanner();
        }

        else if (paused == true) {
            Time.timeScale = 1;
            paused = false;
            pausedScreen.SetActive(false);
            hideBanner();
        }
    
    }

    /// <summary>
    /// Restores time and hides the banner only when the player has neither crashed nor paused.
    /// Otherwise it keeps the banner shown.
    /// </summary>
    public void unPause () {

        if (hasCrashed == false && paused == false)
        {
            Time.timeScale = 1;

            hideBanner();
        }

        else if (hasCrashed == true || paused == true)
        {
            showBanner();
        }

    }

    public void showBanner() {

        // Both banner helpers do nothing once AdsRemoved is 1.
        if (PlayerPrefs.GetInt("AdsRemoved") != 1)
        {
            FindObjectOfType<AdmobHandler>().ShowBanner();
        }
    }

    public void hideBanner() {

        if (PlayerPrefs.GetInt("AdsRemoved") != 1)
        {
            FindObjectOfType<AdmobHandler>().HideBanner();
        }

    }

    public void GetRewarded () {
        FindObjectOfType<AdmobHandler>().ShowRewardVideo();
    }

    /// <summary>
    /// Grants rewardValue "Balloons" through AdmobHandler directly, without showing the video that
    /// GetRewarded requests.
    /// </summary>
    public void GetRewardedFree(int rewardValue)
    {
        FindObjectOfType<AdmobHandler>().rewardPlayer(rewardValue, "Balloons");
    }

    public void HowToHide (int hideShow) {
        PlayerPrefs.SetInt("HowTo", hideShow);
        PlayerPrefs.Save();
    }

    public void startGameSFX()
    {
        FindObjectOfType<AudioControl>().PlayButtonPlaySFX();
    }

    /// <summary>
    /// Button forwarders to GPGSHelper. They need GPGSScript to have been found at Start.
    /// </summary>
    public void GPGSLogin()
    {
        GPGSScript.LogIn();
    }

    public void GPGSLeaderboards()
    {
        GPGSScript.ShowLeaderBoard();
    }

    public void GPGSAchievements()
    {
        GPGSScript.showAchievements();
    }

    public void GPGSLogout()
    {
        GPGSScript.OnLogOut();
    }

    public void IAPbuy500()
    {
        // Button forwarders to the IAPpurchaser found at Start.
        IAPpurchaserScript.Buy500Ballons();
    }

    public void IAPbuy1000()
    {
        IAPpurchaserScript.Buy1000Ballons();
    }

    public void IAPNoAds()
    {
        IAPpurchaserScript.RemoveAds();
    }
}
