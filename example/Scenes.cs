/*
 * Builds the three scenes that the scripts expect: Register maps build indexes 0, 1 and 2 to Home,
 * Game and Wardrobe, and Engine.Load calls the matching builder. Each builder starts with
 * Persistent and Manager. It then creates named objects through Make, Add, Screen, Label and
 * Prefab and wires them into the scripts' public fields. Screens start inactive, and prefabs are
 * taken out of the scene so that only their copies act. The three outfit tables feed both the
 * in-game outfit and the wardrobe, so the same index names the same item in each.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// What the editor's scenes hold: a builder for each build index (0 home, 1 game, 2 wardrobe)
/// creates the objects that the scripts look up, with their inspector fields set. Art is a blank
/// placeholder: null sprites and named empty clips.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// On, Off and Selected are handed to the toggles, the quality options and the gallery. Clear,
    /// white with zero alpha, is the end colour of each pop-up text.
    /// </summary>
    static readonly Color On = new Color(0, 1, 0), Off = new Color(0.5f, 0.5f, 0.5f), Selected = new Color(1, 0.8f, 0), Clear = new Color(1, 1, 1, 0);

    // The outfit items by type, each named like its model and its ownership key, with its cost.
    static readonly (string name, int cost)[] Headwear = { ("HeadwearDefault", 0), ("TopHat", 100), ("Crown", 400) };
    static readonly (string name, int cost)[] Clothing = { ("Pyjamas", 0), ("UnderPants", 0), ("Tuxedo", 150) };
    static readonly (string name, int cost)[] Footwear = { ("FootwearDefault", 0), ("Boots", 80) };

    /// <summary>
    /// The reward entry is keyed by the same unit id that AdmobHandler loads. A rewarded video
    /// therefore pays 50 of type Balloons, which AdmobHandler.rewardPlayer adds to
    /// CollectableCount.
    /// </summary>
    public static void Register()
    {
        Engine.Register(0, Home);
        Engine.Register(1, Game);
        Engine.Register(2, Wardrobe);
        // The reward that the rewarded video's ad unit is set up with.
        RewardBasedVideoAd.UnitRewards[AdmobHandler.rewardUnitId] = new Reward { Type = "Balloons", Amount = 50 };
    }

    static GameObject Make(string name, Transform parent = null, string tag = "Untagged")
    {
        // The GameObject constructor adds the object to Engine.Objects, so everything made here
        // belongs to the scene being built unless Prefab removes it.
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        return go;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

    static GameObject Screen(string name, Transform parent = null)
    {
        GameObject screen = Make(name, parent);
        // Load builds with Engine's building flag set, so SetActive here wakes nothing. The
        // screen's scripts get Awake and Start only once something switches the screen on.
        screen.SetActive(false);
        return screen;
    }

    static Text Label(string name, Transform parent = null, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static GameObject Prefab(string name, string tag = "Untagged")
    {
        GameObject prefab = Make(name, null, tag);
        // Once removed from Engine.Objects together with its children, the prefab is neither
        // updated nor found by name or tag. Instantiate copies it back into the scene.
        Engine.Prefab(prefab);
        return prefab;
    }

    // First in every scene; the copies that later scenes make remove themselves.
    static void Persistent()
    {
        // All the persistent components share one object, so IAPpurchaser's
        // GetComponent<AdmobHandler> finds its sibling.
        GameObject go = Make("AudioControl", null, "Audiocontrol");
        AudioControl audio = go.AddComponent<AudioControl>();
        // There are two sources on one object. The first is the music player, and it is also what
        // GetComponent<AudioSource> on this object returns.
        audio.musicPlayer = go.AddComponent<AudioSource>();
        audio.SFXPlayer = go.AddComponent<AudioSource>();
        audio.playButtonClip = new AudioClip("PlayButton");
        go.AddComponent<KeepOnbjectOnLoad>();
        go.AddComponent<GPGSHelper>();
        go.AddComponent<AdmobHandler>();
        go.AddComponent<IAPpurchaser>();
    }

    // What every scene's LevelManager reads in Start and Update, and the LevelLoader beside it.
    static LevelManager Manager()
    {
        LevelManager manager = Add<LevelManager>("LevelManager");
        manager.highScoreText = Label("HighScore");
        manager.collectedText = Label("Balloons");
        manager.whiteOut = Add<Image>("WhiteOut");
        manager.ambientAudio = Add<AudioSource>("Ambient");
        Add<LevelLoader>("LevelLoader");
        return manager;
    }

    static void NoAdsButton(Transform parent, bool inGameMenu)
    {
        GameObject button = Make("AdsButton", parent);
        button.AddComponent<Button>();
        AdsButton ads = button.AddComponent<AdsButton>();
        ads.inGameMenu = inGameMenu;
        // Both labels are children of the button, so they switch with it. The ads-removed text
        // starts off, while the no-ads text stays on.
        ads.noAdsText = Label("NoAdsText", button.transform, "No ads").gameObject;
        ads.adsRemovedText = Label("AdsRemovedText", button.transform, "Ads removed").gameObject;
        ads.adsRemovedText.SetActive(false);
    }

    static void Home()
    {
        Persistent();
        Manager();
        QualityOptions quality = Add<QualityOptions>("QualityOptions");
        quality.Q1Image = Add<Image>("Quality1");
        quality.Q2Image = Add<Image>("Quality2");
        quality.Q3Image = Add<Image>("Quality3");
        quality.On = On;
        quality.Off = Off;
        // Each pref gives a button such as MusicButton with PrefsName MusicToggle, which is the
        // key AudioControl reads; Vibrate gives VibrateToggle.
        foreach (string pref in new[] { "Music", "SFX", "Vibrate" })
        {
            ButtonToggleColor toggle = Add<ButtonToggleColor>(pref + "Button");
            toggle.PrefsName = pref + "Toggle";
            toggle.On = On;
            toggle.Off = Off;
            Add<Image>(pref + "Image", toggle.transform);
        }
        NoAdsButton(null, false);
        Add<RateShare>("RateShare").rateUsScreen = Screen("RateUsScreen");
        Label("UserText").gameObject.AddComponent<GPGSUserText>();
        // The loading screens start inactive, so their scripts' Start runs only when something
        // switches the screen on.
        Screen("LoadingGame").AddComponent<LoadGameOnStart>();
        Screen("LoadingWardrobe").AddComponent<LoadWaredrobeOnStart>();
    }

    static void Game()
    {
        Persistent();
        LevelManager manager = Manager();
        manager.curScoreText = Label("Score");
        manager.curTunnelsText = Label("Tunnels");
        manager.crashedScreen = Screen("CrashedScreen");
        manager.collectedCurText = Label("Collected", manager.crashedScreen.transform);
        manager.pausedScreen = Screen("PausedScreen");
        // HowToPlay is made with Make rather than Screen, so unlike the crashed and paused screens
        // it starts active.
        manager.howToPlay = Make("HowToPlay");
        // In the game, the no-ads button sits under the paused screen, so it is inactive until
        // that screen is shown.
        NoAdsButton(manager.pausedScreen.transform, true);
        Player();
        Tunnels();
        Make("EndPhase", null, "EndPhase").AddComponent<SphereCollider>();
        Add<ObjectQualityCheck>("QualityLevel1").qualityLevelOn = 1;
        Add<ObjectQualityCheck>("QualityLevel2").qualityLevelOn = 2;
        Add<ProcKey>("ProcKey").procKey = 7;
    }

    static void Player()
    {
        GameObject player = Make("Player", null, "Player");
        PlayerControl control = player.AddComponent<PlayerControl>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<AudioSource>();
        control.outerCollider = player.AddComponent<CapsuleCollider>();
        control.innerCollider = player.AddComponent<SphereCollider>();
        control.startPos = new Vector3(0, 30, 0);

        // FreeFaller holds one OutfitChildCheck per item type, and each check has one child per
        // item.
        control.freeFaller = Make("FreeFaller", player.transform);
        Outfit(control.freeFaller.transform, "Headwear", Headwear);
        Outfit(control.freeFaller.transform, "Clothing", Clothing);
        Outfit(control.freeFaller.transform, "Footwear", Footwear);

        control.mainCam = Make("MainCamera", player.transform);
        control.mainCam.AddComponent<Camera>();
        control.mainCam.AddComponent<CamFXCheck>();
        // The image effects start switched off; CamFXCheck switches them on for level 2.
        control.mainCam.AddComponent<VignetteAndChromaticAberration>().enabled = false;
        control.mainCam.AddComponent<BloomOptimized>().enabled = false;
        control.mainCam.AddComponent<ContrastEnhance>().enabled = false;
        control.particles = Add<ParticleSystem>("Particles", player.transform).gameObject;
        control.particlesCombo = Add<ParticleSystem>("ParticlesCombo", player.transform).gameObject;
        // SplatLight is made at the root rather than under the player, so it does not move with
        // the player's transform.
        control.splatLight = Add<Light>("SplatLight");
        control.pointLight = Add<Light>("PointLight", player.transform);

        // Each pop-up is a prefab carrying a TextMesh and its script, fading from white to Clear.
        // The player control gets the prefab object to copy.
        PointsFadeOff nearMissText = Popup<PointsFadeOff>("NearMissText");
        nearMissText.fullColor = Color.white;
        nearMissText.endColor = Clear;
        control.nearMissTextPrefab = nearMissText.gameObject;
        CollectedPointsText collectText = Popup<CollectedPointsText>("CollectText");
        collectText.fullColor = Color.white;
        collectText.endColor = Clear;
        control.collectTextPrefab = collectText.gameObject;
        CloseCallText closeCallText = Popup<CloseCallText>("CloseCallText");
        closeCallText.fullColor = Color.white;
        closeCallText.endColor = Clear;
        control.closeCallTextPrefab = closeCallText.gameObject;

        control.nearMissCollectClip = new AudioClip("NearMiss");
        control.closeCallCollectClip = new AudioClip("CloseCall");
        control.collectableHitClip = new AudioClip("Balloon");
        control.crashClip = new AudioClip("Crash");
        control.finishClip = new AudioClip("Finish");

        // Zones 1 to 3 each get a NearMiss whose multiplier equals the zone number, so NearMiss3
        // has hitZoneNumber 3 and pointMultiVal 3.
        for (int zone = 1; zone <= 3; zone++)
        {
            NearMiss nearMiss = Add<NearMiss>("NearMiss" + zone, player.transform);
            nearMiss.hitZoneNumber = zone;
            nearMiss.pointMultiVal = zone;
            nearMiss.gameObject.AddComponent<SphereCollider>();
        }
        CloseCall closeCall = Add<CloseCall>("CloseCall", player.transform);
        closeCall.pointsVal = 25;
        closeCall.gameObject.AddComponent<SphereCollider>();
    }

    /// <summary>
    /// Creates the type's check under the model. For example, Headwear gets prefCheck HeadwearCur
    /// and the children HeadwearDefault, TopHat and Crown, in table order.
    /// </summary>
    static void Outfit(Transform model, string type, (string name, int cost)[] items)
    {
        OutfitChildCheck check = Add<OutfitChildCheck>(type, model);
        check.prefCheck = type + "Cur";
        check.outfitObjects = items.Select(item => Make(item.name, check.transform)).ToArray();
    }

    static T Popup<T>(string name) where T : MonoBehaviour, new()
    {
        GameObject popup = Prefab(name);
        popup.AddComponent<TextMesh>();
        return popup.AddComponent<T>();
    }

    /// <summary>
    /// Sets up RingSpawn with eight tunnel prefabs tagged Tunnel, six obstacle prefabs, two
    /// collectable prefabs and the finish prefab. Only SurfaceArea stays in the scene, since
    /// everything else goes through Prefab.
    /// </summary>
    static void Tunnels()
    {
        RingSpawn spawn = Add<RingSpawn>("RingSpawn");
        // Range(1, 8) gives Tunnel1 to Tunnel8; the obstacles below likewise run from Obstacle1 to
        // Obstacle6.
        spawn.tunnelSection = Enumerable.Range(1, 8).Select(i => Prefab("Tunnel" + i, "Tunnel")).ToArray();
        foreach (GameObject tunnel in spawn.tunnelSection)
        {
            tunnel.AddComponent<MeshRenderer>();
            tunnel.AddComponent<MeshCollider>();
        }
        spawn.ringObjectArray = Enumerable.Range(1, 6).Select(i => Prefab("Obstacle" + i)).ToArray();
        foreach (GameObject obstacle in spawn.ringObjectArray)
        {
            obstacle.AddComponent<MeshRenderer>();
            obstacle.AddComponent<AudioSource>();
            obstacle.AddComponent<SphereCollider>();
        }
        spawn.surfaceArea = Make("SurfaceArea");
        spawn.collectableA = Prefab("CollectableA");
        spawn.collectableB = Prefab("CollectableB");
        foreach (GameObject balloon in new[] { spawn.collectableA, spawn.collectableB })
        {
            balloon.AddComponent<CollectableSpawnCheck>();
            balloon.AddComponent<SphereCollider>();
        }
        // FinishBalloons carries the Finish tag. Like the collectables, it has a SphereCollider,
        // so Program's ColliderOf can hand it to enter, stay and exit.
        spawn.finishBalloons = Prefab("FinishBalloons", "Finish");
        spawn.finishBalloons.AddComponent<SphereCollider>();
        spawn.collectableACount = 2;
        spawn.collectableBCount = 1;
    }

    static void Wardrobe()
    {
        Persistent();
        Manager();
        WardrobeGallery gallery = Add<WardrobeGallery>("WardrobeGallery");
        gallery.headwearButton = Add<Image>("HeadwearTab").gameObject;
        gallery.clothingButton = Add<Image>("ClothingTab").gameObject;
        gallery.footwearButton = Add<Image>("FootwearTab").gameObject;
        gallery.On = On;
        gallery.Off = Off;
        gallery.selected = Selected;
        gallery.lastButton = Add<Button>("LastButton");
        gallery.nextButton = Add<Button>("NextButton");
        gallery.mainPreviewButton = Add<Button>("MainPreviewButton");
        gallery.mainPreview = Add<Image>("MainPreview").gameObject;
        gallery.lastPreview = Add<Image>("LastPreview").gameObject;
        gallery.nextPreview = Add<Image>("NextPreview").gameObject;
        // Each preview image is a child of its preview object, so switching a preview off hides
        // its image with it.
        gallery.mainPreviewImage = Add<Image>("MainPreviewImage", gallery.mainPreview.transform);
        gallery.lastPreviewImage = Add<Image>("LastPreviewImage", gallery.lastPreview.transform);
        gallery.nextPreviewImage = Add<Image>("NextPreviewImage", gallery.nextPreview.transform);
        gallery.tickImage = Add<Image>("Tick");
        gallery.costText = Label("Cost");
        // PurchaseScreen and MoreBalloonsScreen start inactive, and BuyCost lives inside the
        // purchase screen.
        gallery.purchaseScreen = Screen("PurchaseScreen");
        gallery.costTextBuy = Label("BuyCost", gallery.purchaseScreen.transform);
        gallery.moreBallonsScreen = Screen("MoreBalloonsScreen");
        // The options come from the same tables as the in-game outfit, in the same order, together
        // with their costs.
        gallery.headwearOptions = Items(Headwear);
        gallery.clothingOptions = Items(Clothing);
        gallery.footwearOptions = Items(Footwear);

        // The turning model has one child per item, tagged with its type. Clothing gets a
        // SkinnedMeshRenderer, while headwear and footwear get a MeshRenderer.
        GameObject model = Make("Model");
        model.AddComponent<PlayerSpin>().spinSpeed = 30;
        foreach (var item in Headwear) Make(item.name, model.transform, "Headwear").AddComponent<MeshRenderer>();
        foreach (var item in Clothing) Make(item.name, model.transform, "Clothing").AddComponent<SkinnedMeshRenderer>();
        foreach (var item in Footwear) Make(item.name, model.transform, "Footwear").AddComponent<MeshRenderer>();
        // The wardrobe's loading screen gets LoadLevelOnStart, not the LoadGameOnStart used in the
        // home scene.
        Screen("LoadingGame").AddComponent<LoadLevelOnStart>();
    }

    /// <summary>
    /// Copies name and cost into the gallery's item type; for example, ("Crown", 400) becomes an
    /// outfitItem named Crown costing 400.
    /// </summary>
    static WardrobeGallery.outfitItem[] Items((string name, int cost)[] items) =>
        items.Select(item => new WardrobeGallery.outfitItem { name = item.name, cost = item.cost }).ToArray();
}
