/*
 * Drives the home screen and the menus it reaches with text commands passed to Run, then checks
 * PlayerPrefs, UI texts and colours, the audio sources, printed output and the Play Games records.
 * A command line such as "click Object Method arg" calls a method on a named object, and "frames
 * N" advances the game so that the scene can react before the assertions read it. Printed gathers
 * the output checked with Contains. Scenes are numbered 0 for home, 1 for the game and 2 for the
 * wardrobe.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class HomeTests : GameTest
{
    [Fact]
    public void HomeShowsBestScoreAndBalloonsAndStoresFirstRunDefaults()
    {
        // These prefs are read before the test writes any, so their values come from the first
        // launch of the home scene.
        Assert.Equal("Pyjamas", PlayerPrefs.GetString("ClothingCur"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnderPants"));
        Assert.True(PlayerPrefs.HasKey("Plays") && PlayerPrefs.HasKey("HowTo"));

        PlayerPrefs.SetInt("ScoreBest", 321);
        PlayerPrefs.SetInt("CollectableCount", 12);
        // The frame runs after both prefs are written, so the home screen texts are filled from
        // them.
        Run("frames 1");

        Assert.Equal("321", Get<Text>("HighScore").text);
        Assert.Equal("12", Get<Text>("Balloons").text);
    }

    [Fact]
    public void SoundButtonsFlipPrefsMuteSourcesAndColourByNewState()
    {
        AudioControl audio = Get<AudioControl>("AudioControl");
        ButtonToggleColor sfx = Get<ButtonToggleColor>("SFXButton");

        // The click below must leave this count unchanged, because SFX starts off and the start
        // sound stays silent while it is off.
        int played = audio.SFXPlayer.played.Count;
        Run("click LevelManager startGameSFX");
        Assert.Equal(played, audio.SFXPlayer.played.Count);

        // Each toggle click flips its pref between 0 and 1, and from the off start one click turns
        // it on.
        Run("click SFXButton SFXButtonToggle", "click MusicButton MusicButtonToggle");
        Assert.Equal(1, PlayerPrefs.GetInt("SFXToggle"));
        Assert.Equal(1, PlayerPrefs.GetInt("MusicToggle"));
        Assert.False(audio.SFXPlayer.mute || audio.musicPlayer.mute);
        // Both images are compared with the colours of the SFX button, so the two buttons are
        // expected to share one On/Off pair.
        Assert.Equal(sfx.On, Get<Image>("SFXImage").color);
        Assert.Equal(sfx.On, Get<Image>("MusicImage").color);
        Run("click LevelManager startGameSFX");
        Assert.Equal(played + 1, audio.SFXPlayer.played.Count);
        Assert.Equal(audio.playButtonClip, audio.SFXPlayer.played.Last());

        // The start click comes after both toggles are off again, so the played count must still
        // be played + 1.
        Run("click SFXButton SFXButtonToggle", "click MusicButton MusicButtonToggle", "click LevelManager startGameSFX");
        Assert.Equal(0, PlayerPrefs.GetInt("SFXToggle") + PlayerPrefs.GetInt("MusicToggle"));
        Assert.True(audio.SFXPlayer.mute && audio.musicPlayer.mute);
        Assert.Equal(sfx.Off, Get<Image>("SFXImage").color);
        Assert.Equal(played + 1, audio.SFXPlayer.played.Count);
    }

    [Fact]
    public void VibrateButtonFlipsSettingAndVibratesOnlyWhenSwitchedOn()
    {
        Run("click VibrateButton VibrateButtonToggle");
        Assert.Equal(1, PlayerPrefs.GetInt("VibrateToggle"));
        Assert.Contains("vibrate", Printed());

        Run("click VibrateButton VibrateButtonToggle");
        Assert.Equal(0, PlayerPrefs.GetInt("VibrateToggle"));
        Assert.DoesNotContain("vibrate", Printed());
    }

    [Fact]
    public void QualityLevelLightsButtonsAndSetsTheGamesEffectsAndObjects()
    {
        QualityOptions quality = Get<QualityOptions>("QualityOptions");
        // The game starts at quality level 1. Each button up to and including the level shows On,
        // so level 1 lights Q1 and Q2, level 2 lights all three, and level 0 lights only Q1.
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.Equal(new[] { quality.On, quality.On, quality.Off }, new[] { quality.Q1Image.color, quality.Q2Image.color, quality.Q3Image.color });

        Run("click QualityOptions qualityOption 2");
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal(quality.On, quality.Q3Image.color);
        // In the game, level 2 enables bloom and contrast on the main camera and keeps both
        // quality object groups active.
        StartGame();
        Assert.True(Get<BloomOptimized>("MainCamera").enabled && Get<ContrastEnhance>("MainCamera").enabled);
        Assert.True(Find("QualityLevel1").activeSelf && Find("QualityLevel2").activeSelf);

        // The pref is written directly before the reset, showing that the level reads
        // QualitySetting when it loads: value 1 keeps only QualityLevel1 active.
        PlayerPrefs.SetInt("QualitySetting", 1);
        Run("click LevelManager resetLevel", "frames 1");
        Assert.True(Find("QualityLevel1").activeSelf);
        Assert.False(Find("QualityLevel2").activeSelf);

        Run("click LevelLoader LoadHome", "click QualityOptions qualityOption 0");
        // The options object is fetched again after LoadHome, so the colours are read from the
        // home scene that is now loaded.
        quality = Get<QualityOptions>("QualityOptions");
        Assert.Equal(new[] { quality.On, quality.Off, quality.Off }, new[] { quality.Q1Image.color, quality.Q2Image.color, quality.Q3Image.color });
        StartGame();
        Assert.False(Find("QualityLevel1").activeSelf || Find("QualityLevel2").activeSelf);
    }

    [Fact]
    public void PlayGamesKeepsReportsOnlyWhileSignedIn()
    {
        PlayGamesPlatform games = PlayGamesPlatform.Instance;
        // The test logs out first, so the login below is seen to change the label from the
        // signed-out text to the user name.
        Run("click LevelManager GPGSLogout", "frames 1");
        Assert.Equal("not logged in", Get<Text>("UserText").text);
        Run("click LevelManager GPGSLogin", "frames 1");
        Assert.Equal("User - " + Environment.UserName, Get<Text>("UserText").text);

        StartGame();
        // GetValueOrDefault gives 0 when no clear has been recorded yet, so the +1 check also
        // holds on a fresh run.
        int clears = games.steps.GetValueOrDefault("ACHIEVEMENT_ID_CLEARS_1");
        // Reaching Finish adds one clear step, sets the first-clear achievement to 100 and posts
        // ScoreBest to the leaderboard; the leaderboard click prints its line.
        Run("frames 5", "enter Player Finish", "click LevelManager GPGSLeaderboards");
        Assert.Equal(clears + 1, games.steps["ACHIEVEMENT_ID_CLEARS_1"]);
        Assert.Equal(100, games.progress["ACHIEVEMENT_ID_FIRST_CLEAR"]);
        Assert.Equal(PlayerPrefs.GetInt("ScoreBest"), games.scores[FreeFallGooglePlayRescources.leaderboard_high_score].Last());
        Assert.Contains("Play Games leaderboard: LEADERBOARD_HIGH_SCORE_ID best", Printed());

        // After logout a second finish leaves the step count unchanged, so reports are made only
        // while signed in.
        Run("click LevelManager GPGSLogout", "enter Player Finish");
        Assert.Equal("", Social.localUser.userName);
        Assert.Equal(clears + 1, games.steps["ACHIEVEMENT_ID_CLEARS_1"]);
    }

    [Fact]
    public void PurchasesGrantNothingUnpaidAndEachProductWhenPaid()
    {
        string[] buy = { "click LevelManager IAPbuy500", "click LevelManager IAPbuy1000", "click LevelManager IAPNoAds" };
        // Without payment the no_ads purchase prints a decline, and neither the balloon count nor
        // the ads flag moves from 0.
        Run(buy);
        Assert.Contains("store: payment for no_ads declined", Printed());
        Assert.Equal(0, PlayerPrefs.GetInt("CollectableCount") + PlayerPrefs.GetInt("AdsRemoved"));

        // Pays is static, so the finally block turns it off even if Run throws, and later tests do
        // not start with payment on.
        StoreStandIn.Pays = true;
        try
        {
            Run(buy);
        }
        finally
        {
            StoreStandIn.Pays = false;
        }
        // 500 plus 1000 from a start of 0 gives 1500; the no-ads purchase also disables the ads
        // button and shows its notice.
        Assert.Equal(1500, PlayerPrefs.GetInt("CollectableCount"));
        Assert.Equal(1, PlayerPrefs.GetInt("AdsRemoved"));
        Assert.False(Get<Button>("AdsButton").interactable);
        Assert.True(Find("AdsRemovedText").activeSelf);
    }

    [Fact]
    public void RateScreenOpensOnTheSixthLaunchUntilTurnedOffAndLinksAndSharingPrint()
    {
        // Launch 1 is the test's own start, and each LoadHome counts one more. The screen must
        // stay closed through launch 5 and open on launch 6.
        for (int launch = 2; launch <= 6; launch++)
        {
            Assert.False(Find("RateUsScreen").activeSelf);
            Run("click LevelLoader LoadHome", "frames 1");
        }
        Assert.True(Find("RateUsScreen").activeSelf);
        // RateCount is 0 once the screen opens, so the count starts again after the prompt is
        // shown.
        Assert.Equal(0, PlayerPrefs.GetInt("RateCount"));

        // noRateScreen turns the prompt off, so six more launches, enough to have reopened it,
        // keep it closed.
        Run("click RateShare noRateScreen");
        for (int launch = 1; launch <= 6; launch++) Run("click LevelLoader LoadHome", "frames 1");
        Assert.False(Find("RateUsScreen").activeSelf);

        Run("click RateShare GoToGamePage", "click RateShare shareText");
        string printed = Printed();
        Assert.Contains("open URL market://details?id=", printed);
        Assert.Contains("share sheet: ACTION_SEND, text/plain, EXTRA_SUBJECT: Free Fall, EXTRA_TEXT: Check out", printed);
    }

    [Fact]
    public void ClearDataWipesEveryPrefAndGoesHome()
    {
        PlayerPrefs.SetInt("ScoreBest", 50);
        PlayerPrefs.SetInt("AdsRemoved", 1);
        // clearLevel is clicked from the wardrobe, so the test also shows that it returns to scene
        // 0 from there.
        Run("click LevelLoader LoadWaredrobe", "click LevelManager clearLevel");
        Assert.Equal(0, Engine.Scene);
        Assert.False(PlayerPrefs.HasKey("ScoreBest") || PlayerPrefs.HasKey("AdsRemoved") || PlayerPrefs.HasKey("HeadwearCur"));
    }

    [Fact]
    public void NavigationBanksBestScoreKeepsOnePersistentObjectAndEscapeQuits()
    {
        // Activating a loading object switches to its scene: the wardrobe is 2 and the game is 1.
        Run("click LoadingWardrobe SetActive true", "frames 1");
        Assert.Equal(2, Engine.Scene);
        Run("click LoadingGame SetActive true", "frames 1");
        Assert.Equal(1, Engine.Scene);
        // Closing HowToPlay and unpausing lets ten frames build a speed score above zero.
        Run("frames 1", "click HowToPlay SetActive false", "click LevelManager unPause", "frames 10");
        int score = Get<PlayerControl>("Player").speedScore;
        Assert.True(score > 0);

        Run("click LevelLoader LoadHome", "frames 1");
        Assert.Equal(0, Engine.Scene);
        Assert.Equal(score, PlayerPrefs.GetInt("ScoreBest"));
        // A tag count of 1 shows that returning home does not duplicate the audio object kept
        // across scenes.
        Assert.Equal(1, Tagged("Audiocontrol"));

        Run("key Escape", "frames 1");
        Assert.True(Engine.QuitRequested);
        Assert.Contains("app quits", Printed());
    }

    [Fact]
    public void TheExampleReportsABadLineAndGoesOn()
    {
        // Main reads commands from standard input, so each bad line must print an error and let
        // the next line run; show then prints the current scene.
        Console.SetIn(new StringReader("bogus\nclick Nobody Start\nshow\n"));
        Program.Main();
        string printed = Printed();
        Assert.Contains("error: unknown command bogus", printed);
        Assert.Contains("error: no object Nobody", printed);
        Assert.Contains("scene 0", printed);
    }
}
