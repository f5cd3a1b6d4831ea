using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : GameTest
{
    /// <summary>
    /// Looked up on each use, so after a reload or restart it finds the Player that is in
    /// Engine.Objects at that moment.
    /// </summary>
    static PlayerControl Player => Get<PlayerControl>("Player");

    [Fact]
    public void ARunStartsWithTwentySectionsAtTheStartWithFogFadingIn()
    {
        // Loading alone builds the whole run: 20 tunnel sections, twice as many Env obstacles and
        // CollectableA balloons (40), as many CollectableB as sections (20), and a single Finish.
        Run("click LevelLoader LoadGame");
        Assert.Equal(20, Tagged("Tunnel"));
        Assert.Equal(40, Tagged("Env"));
        Assert.Equal(40, Tagged("CollectableA"));
        Assert.Equal(20, Tagged("CollectableB"));
        Assert.Equal(1, Tagged("Finish"));

        // One frame later the player stands at its start height, and the how-to screen holds the
        // time scale at 0 until it is closed and unPause is clicked.
        Run("frames 1");
        Assert.Equal(Player.startPos.y, Find("Player").transform.position.y);
        Assert.True(Find("HowToPlay").activeSelf);
        Assert.Equal(0, Time.timeScale);

        // Thirty unpaused frames push the fog out past 100 and 300 and fade WhiteOut to nearly
        // clear.
        Run("click HowToPlay SetActive false", "click LevelManager unPause", "frames 30");
        Assert.True(RenderSettings.fogStartDistance > 100 && RenderSettings.fogEndDistance > 300);
        Assert.True(Get<Image>("WhiteOut").color.a < 0.01f);
    }

    [Fact]
    public void TheAxesDriveTheFallScoreCameraAndZonesAndTheHudTurnsGreen()
    {
        StartGame();
        // Mouse Y held at 1 for 30 frames gives a score of exactly 90. With the prefs cleared it
        // is also the new best, so HighScore shows 90 in green.
        Run("axis Mouse Y 1", "frames 30");

        Assert.Equal(90, Player.speedScore);
        Assert.Equal("90", Get<Text>("Score").text);
        Assert.Equal("90", Get<Text>("HighScore").text);
        Assert.Equal(Color.green, Get<Text>("HighScore").color);
        Assert.True(Find("Player").GetComponent<Rigidbody>().velocity.y < -50);
        Assert.True(Find("Player").transform.position.y < Player.startPos.y - 20);
        // The fall widens both near-miss zones, the outer past 50 and the inner past 10, and
        // narrows the camera's field of view below 60.
        Assert.True(Player.outerCollider.radius > 50 && Player.innerCollider.radius > 10);
        Assert.True(Get<Camera>("MainCamera").fieldOfView < 60);
    }

    [Fact]
    public void NearMissesBuildAComboBankedWithTenWhenEveryZoneIsClear()
    {
        StartGame();
        // Both zones are entered and stayed in, but only one is left, so nothing is scored and no
        // popup appears. The combo pays out only when the last zone is left.
        Run("enter NearMiss1 Env", "enter NearMiss2 Env", "stay NearMiss1 Env", "stay NearMiss2 Env", "exit NearMiss1 Env");
        Assert.Equal(0, Player.nearMissScore);
        Assert.DoesNotContain(Engine.Objects, o => o.name == "NearMissText(Clone)");

        Run("exit NearMiss2 Env");
        Assert.True(Player.nearMissScore > 10);
        Assert.Equal("+" + Player.nearMissScore, Get<TextMesh>("NearMissText(Clone)").text);
        // The popup is gone within 21 frames.
        Run("frames 21");
        Assert.DoesNotContain(Engine.Objects, o => o.name == "NearMissText(Clone)");

        Run("click LevelLoader LoadGame");
        // ObjStyle is set between the load command and the next frame, so the reloaded run starts
        // with it at 2. banked is read after that frame, and a single clear pass then adds more
        // than 10.
        PlayerPrefs.SetInt("ObjStyle", 2);
        Run("frames 1");
        int banked = Player.nearMissScore;
        Run("enter NearMiss1 Env", "stay NearMiss1 Env", "exit NearMiss1 Env");
        Assert.True(Player.nearMissScore > banked + 10);
    }

    [Fact]
    public void AnObstacleLeavingTheCloseCallZoneScoresWithPopupAndAchievements()
    {
        Run("click LevelManager GPGSLogin");
        StartGame();
        // PlayGamesPlatform.Instance is shared by every test, so earlier facts may already have
        // kept steps here. The count is read first, and the check below expects exactly one more.
        int steps = PlayGamesPlatform.Instance.steps.GetValueOrDefault("ACHIEVEMENT_ID_2");
        // A balloon leaving the close-call zone scores nothing. An Env obstacle scores 25 and
        // shows the Close Call popup.
        Run("exit CloseCall CollectableA");
        Assert.Equal(0, Player.nearMissScore);

        Run("exit CloseCall Env");
        Assert.Equal(25, Player.nearMissScore);
        Assert.Equal("Close Call\n25", Get<TextMesh>("CloseCallText(Clone)").text);
        Assert.Equal(100, PlayGamesPlatform.Instance.progress["ACHIEVEMENT_ID_1"]);
        Assert.Equal(steps + 1, PlayGamesPlatform.Instance.steps["ACHIEVEMENT_ID_2"]);

        // A Tunnel object leaving the zone also scores 25, bringing the total to 50.
        Run("exit CloseCall Tunnel");
        Assert.Equal(50, Player.nearMissScore);
    }

    [Fact]
    public void BalloonsAreSavedAtOnceAndOneInsideAnObstacleIsRemoved()
    {
        Run("click LevelManager GPGSLogin");
        StartGame();
        // A CollectableA balloon is worth 3 and is removed at once. The CollectableB after it adds
        // 6, giving 9, and CollectableCount in the prefs holds that without any frame passing.
        Run("enter CloseCall CollectableA");
        Assert.Equal(3, PlayerPrefs.GetInt("CollectableCount"));
        Assert.Equal("+3", Get<TextMesh>("CollectText(Clone)").text);
        Assert.Equal(39, Tagged("CollectableA"));
        Run("enter CloseCall CollectableB");
        Assert.Equal(9, PlayerPrefs.GetInt("CollectableCount"));
        Assert.Equal(9, Player.collectedCur);

        // A balloon that touches an obstacle is removed, and the game prints inside!!.
        Run("enter CollectableA Env");
        Assert.Equal(38, Tagged("CollectableA"));
        Assert.Contains("inside!!", Printed());

        // A count of 1001 is past both the 500 and the 1000 thresholds, and one frame is enough
        // for both achievements to be reported.
        PlayerPrefs.SetInt("CollectableCount", 1001);
        Run("frames 1");
        Assert.Equal(100, PlayGamesPlatform.Instance.progress["ACHIEVEMENT_ID_COLLECTED_500"]);
        Assert.Equal(100, PlayGamesPlatform.Instance.progress["ACHIEVEMENT_ID_COLLECTED_1000"]);
    }

    [Fact]
    public void FinishingATunnelRaisesTheCountAndBestAndBuildsAHarderTunnel()
    {
        Run("click LevelManager GPGSLogin");
        StartGame();
        // Ten frames of fall, then the EndPhase trigger. Fifteen frames later WhiteOut is past 0.4
        // alpha and the fog ends nearer than 250.
        Run("axis Mouse Y 1", "frames 10", "enter Player EndPhase", "frames 15");
        Assert.True(Get<Image>("WhiteOut").color.a > 0.4f && RenderSettings.fogEndDistance < 250);

        // Finishing counts one tunnel, stores the score as the best, closes the fog start to 0,
        // puts the player back at its start height at rest, and rebuilds with 40 Env obstacles.
        Run("enter Player Finish");
        Assert.Equal(1, PlayerPrefs.GetInt("TunnelsCurrent"));
        Assert.Equal("1", Get<Text>("Tunnels").text);
        Assert.Equal(Player.speedScore, PlayerPrefs.GetInt("ScoreBest"));
        Assert.Equal(0, RenderSettings.fogStartDistance);
        Assert.Equal(Player.startPos.y, Find("Player").transform.position.y);
        Assert.Equal(0, Find("Player").GetComponent<Rigidbody>().velocity.y);
        Assert.Equal(40, Tagged("Env"));

        // Two more finishes make three. That completes ACHIEVEMENT_ID_TUNNELS_2, and the rebuilt
        // tunnel holds 60 Env obstacles instead of 40.
        Run("enter Player Finish", "enter Player Finish");
        Assert.Equal(100, PlayGamesPlatform.Instance.progress["ACHIEVEMENT_ID_TUNNELS_2"]);
        Assert.Equal(60, Tagged("Env"));
    }

    [Fact]
    public void ACrashSavesScoresShowsTheCrashScreenWithBannerSoundAndVibration()
    {
        // At 1 these turn sound and vibration on. Left unset, the game is muted, as
        // SfxOffMutesTheGameAndItsOneShots shows.
        PlayerPrefs.SetInt("SFXToggle", 1);
        PlayerPrefs.SetInt("VibrateToggle", 1);
        StartGame();
        // Hitting the Finish object is not a crash; only the Env hit below is.
        Run("frames 10", "enter CloseCall CollectableA", "hit Player Finish");
        Assert.False(Player.crashed);

        // Clears earlier output so the checks below see only what the crash printed.
        Printed();
        Run("hit Player Env");
        Assert.True(Player.crashed && Find("Player").GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(Player.speedScore, PlayerPrefs.GetInt("ScoreCurrent"));
        Assert.Equal(Player.speedScore, PlayerPrefs.GetInt("ScoreBest"));
        Assert.True(Find("CrashedScreen").activeSelf);
        // The +3 is the one CollectableA balloon taken in this run.
        Assert.Equal("+3", Get<Text>("Collected").text);
        Assert.False(Find("FreeFaller").activeSelf);
        string printed = Printed();
        Assert.Contains("banner shown", printed);
        Assert.Contains("vibrate", printed);
        Assert.Equal("Crash", Get<AudioControl>("AudioControl").SFXPlayer.played.Last().name);
    }

    [Fact]
    public void PauseTogglesScreenTimeAndBannerByButtonOrJump()
    {
        StartGame();
        Printed();
        // pauseLevel toggles: the first click shows PausedScreen, stops time and shows the banner,
        // and the second undoes all three.
        Run("click LevelManager pauseLevel");
        Assert.True(Find("PausedScreen").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("banner shown", Printed());
        Run("click LevelManager pauseLevel");
        Assert.False(Find("PausedScreen").activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("banner hidden", Printed());

        // Jump held for one frame pauses the game, and the unPause click that follows leaves it
        // paused.
        Run("axis Jump 1", "frames 1", "axis Jump 0", "click LevelManager unPause");
        Assert.True(Find("PausedScreen").activeSelf);
        Assert.Equal(0, Time.timeScale);

        // A frame with Jump at 0, then Jump held for two frames, leaves the game unpaused.
        Run("frames 1", "axis Jump 1", "frames 2", "axis Jump 0", "frames 1");
        Assert.False(Find("PausedScreen").activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void RestartResetsTheRunAndEveryThirdRestartAfterShowsAnInterstitial()
    {
        StartGame();
        Run("frames 5", "enter Player Finish", "click LevelManager resetLevel", "frames 1");
        Assert.Equal(1, PlayerPrefs.GetInt("Plays"));
        Assert.Equal(0, PlayerPrefs.GetInt("TunnelsCurrent") + PlayerPrefs.GetInt("ScoreCurrent"));
        Assert.Equal(0, Player.speedScore);

        Printed();
        // Plays is 1 after the first restart. The second and third restarts show no interstitial,
        // and the fourth shows one and leaves Plays at 1 again.
        Run("click LevelManager resetLevel", "frames 1", "click LevelManager resetLevel", "frames 1");
        Assert.DoesNotContain("interstitial", Printed());
        Run("click LevelManager resetLevel", "frames 1");
        Assert.Contains("interstitial shown", Printed());
        Assert.Equal(1, PlayerPrefs.GetInt("Plays"));

        // With AdsRemoved at 1, four more restarts show no interstitial and Plays ends at 1.
        PlayerPrefs.SetInt("AdsRemoved", 1);
        for (int restart = 1; restart <= 4; restart++) Run("click LevelManager resetLevel", "frames 1");
        Assert.DoesNotContain("interstitial", Printed());
        Assert.Equal(1, PlayerPrefs.GetInt("Plays"));
    }

    [Fact]
    public void BannerOnPauseOnlyRewardsPayBalloonsAndRemovedAdsHideTheButton()
    {
        StartGame();
        // No banner appears while playing unpaused.
        Assert.DoesNotContain("banner shown", Printed());
        Run("click LevelManager GetRewarded");
        Assert.Contains("rewarded video shown", Printed());
        Assert.Equal(50, PlayerPrefs.GetInt("CollectableCount"));
        Run("click LevelManager GetRewardedFree 25");
        Assert.Equal(75, PlayerPrefs.GetInt("CollectableCount"));

        PlayerPrefs.SetInt("AdsRemoved", 1);
        // With AdsRemoved set, pausing shows no banner, and after a frame the ads button is
        // hidden.
        Run("click LevelManager pauseLevel", "frames 1");
        Assert.DoesNotContain("banner", Printed());
        Assert.False(Find("AdsButton").activeSelf);
    }

    [Fact]
    public void OnlyTheWornModelsStayOnThePlayer()
    {
        // The worn items are set before the game starts, and each slot keeps only its worn model
        // as a child. Footwear, left unset, keeps FootwearDefault.
        PlayerPrefs.SetString("HeadwearCur", "TopHat");
        PlayerPrefs.SetString("ClothingCur", "UnderPants");
        StartGame();
        Assert.Equal(new[] { "TopHat" }, Children("Headwear"));
        Assert.Equal(new[] { "UnderPants" }, Children("Clothing"));
        Assert.Equal(new[] { "FootwearDefault" }, Children("Footwear"));
    }

    [Fact]
    public void SfxOffMutesTheGameAndItsOneShots()
    {
        // AudioControl persists across scenes, so the player taken in the home scene is still the
        // one that plays during the run.
        AudioSource sfx = Get<AudioControl>("AudioControl").SFXPlayer;
        StartGame();
        Assert.True(Get<AudioSource>("Ambient").mute && Get<AudioSource>("Player").mute);
        Assert.All(GameObject.FindGameObjectsWithTag("Env"), o => Assert.True(o.GetComponent<AudioSource>().mute));
        int played = sfx.played.Count;
        // With SFXToggle unset, a balloon plays no one-shot.
        Run("enter CloseCall CollectableA");
        Assert.Equal(played, sfx.played.Count);

        // Set to 1, it takes effect on the next restart, which unmutes the sounds and lets a
        // balloon play Balloon.
        PlayerPrefs.SetInt("SFXToggle", 1);
        Run("click LevelManager resetLevel", "frames 1");
        Assert.False(Get<AudioSource>("Ambient").mute || Get<AudioSource>("Player").mute);
        Assert.All(GameObject.FindGameObjectsWithTag("Env"), o => Assert.False(o.GetComponent<AudioSource>().mute));
        Run("enter CloseCall CollectableA");
        Assert.Equal("Balloon", sfx.played.Last().name);
    }

    [Fact]
    public void ProcKeyPublishesItsValue()
    {
        StartGame();
        // The ProcKey component's value is stored under the ProcKey pref.
        Assert.Equal(Get<ProcKey>("ProcKey").procKey, PlayerPrefs.GetInt("ProcKey"));
    }
}
