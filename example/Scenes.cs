// The host's part: the game's scenes in build order, each built in code with just the objects its
// scripts need and the fields they read wired (plain objects, no art). Objects holding a script are
// named after its class, objects held in a field after the field.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Rebuilds the list from empty, so a second call adds no duplicates. The list position is the
    /// build index: SceneManager.LoadScene finds a scene by name and stores its index, and
    /// OnLevelWasLoaded receives that index. That makes Splash, at index 0, the scene the game
    /// starts in.
    /// </summary>
    public static void Register()
    {
        Host.Scenes.Clear();
        Host.Scenes.Add(("Splash", Splash));
        Host.Scenes.Add(("MainMenuScene", MainMenuScene));
        // CruiseMode builds no objects, so loading it only removes every root object that
        // DontDestroyOnLoad has not kept.
        Host.Scenes.Add(("CruiseMode", () => { }));
        Host.Scenes.Add(("StoryMode", StoryMode));
        Host.Scenes.Add(("MainMenu", MainMenu));
        Host.Scenes.Add(("LevelSelection", LevelSelection));
        // GamePlay reuses the StoryMode builder, so both scenes get the same objects, but scripts
        // receive index 6 instead of 3 in OnLevelWasLoaded.
        Host.Scenes.Add(("GamePlay", StoryMode));
    }

    /// <summary>
    /// The parent is set before the active flag, so an object made under an inactive parent stays
    /// inactive in the hierarchy even when active is true. Builders run while the host holds back
    /// Awake and OnEnable, which it sends once the whole scene is built.
    /// </summary>
    static GameObject Obj(string name, bool active = true, GameObject parent = null, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.SetParent(parent?.transform);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Gives the component its own new object and returns the component, not the object; use its
    /// gameObject to reach the object.
    /// </summary>
    static T Add<T>(string name, bool active = true, GameObject parent = null) where T : Component, new() =>
        Obj(name, active, parent).AddComponent<T>();

    /// <summary>
    /// Names are the field plus the index: Many("Levels", 7, false) gives Levels0 to Levels6, all
    /// unparented and all of the given tag.
    /// </summary>
    static GameObject[] Many(string field, int count, bool active, string tag = "Untagged")
    {
        var all = new GameObject[count];
        for (int n = 0; n < count; n++) all[n] = Obj(field + n, active, null, tag);
        return all;
    }

    static void Splash()
    {
        // The loading bar is an Image on its own object, so "show LoadingBar" prints its
        // fillAmount.
        Add<SplashManager>("SplashManager").LoadingBar = Add<Image>("LoadingBar");
        Add<AdsManager>("AdsManager");
        var sound = Add<SoundManager>("SoundManager");
        // The music source is added to the SoundManager's own object, not to a separate one.
        sound.BgSound = sound.gameObject.AddComponent<AudioSource>();
        sound.ButtonClickedSound = new AudioClip { name = "ButtonClickedSound" };
        var store = Add<IAPManager>("IAPManager");
        store.consumableProduct = new[] { "coins_pack" };
        store.nonConsumableProduct = new[] { "remove_ads" };
        var plugin = Add<PluginManager>("PluginManager");
        plugin.iosRateusAppId = "1000000001";
        plugin.isOnSolroniaGallanexAccount = true;
        plugin.solroniaGallanexUrl = "https://apps.apple.com/developer/id1000000002";
        plugin.androidMoreGamesUrl = "https://play.google.com/store/apps/developer?id=Studio";
    }

    static void MainMenuScene()
    {
        var menu = Add<MainMenuManager>("MainMenuManager");
        menu.MainMenuPanel = Obj("MainMenuPanel", false);
        menu.LevelSelectionPanel = Obj("LevelSelectionPanel", false);
        // Freemode is a child of the hidden LevelSelectionPanel, so a tap cannot reach it until
        // the panel is shown; it also starts not interactable.
        Add<Button>("Freemode", true, menu.LevelSelectionPanel).interactable = false;
        Add<LevelSelectionManager>("LevelSelectionManager").LoadingScreen = Obj("LoadingScreen", false);
        var inApp = Add<InAppUIReference>("InAppUIReference");
        inApp.RestoreMessageDialog = Obj("RestoreMessageDialog", false);
        inApp.RestoreMessagetext = Add<Text>("RestoreMessagetext", true, inApp.RestoreMessageDialog);
        inApp.removeAds = Add<Button>("removeAds");
        Add<GameCenterUserAuth>("GameCenterUserAuth").leaderBoardId = "playtime";
    }

    // StoryMode and GamePlay: levels 0, 1 and 5 park the car, 2 to 4 drive to a point and fight.
    static void StoryMode()
    {
        // The car is tagged Vehicle and the player Player, and each has a Collider, so enter and
        // stay commands can pass either one to a trigger script.
        var car = Obj("TPC", true, null, "Vehicle");
        car.AddComponent<Collider>();
        var fps = Obj("FPS");
        var player = Obj("FPS Player", true, fps, "Player");
        player.AddComponent<Collider>();
        player.AddComponent<FPSPlayer>();
        player.AddComponent<InputControl>();
        player.AddComponent<FlagsCollider>();

        var game = Add<GameManager>("GameManager");
        // Seven hidden levels, Levels0 to Levels6; only levels 0, 1, 2, 3, 4 and 5 get content
        // below, so Levels6 stays empty.
        game.Levels = Many("Levels", 7, false);
        ParkingPoints(game.Levels[0], 1);
        ParkingPoints(game.Levels[1], 2);
        ParkingPoints(game.Levels[5], 1);
        for (int n = 2; n <= 4; n++)
        {
            // Each of levels 2 to 4 gets an OnPoint and a passenger, both directly under the
            // level.
            Add<OnPoint>("OnPoint", true, game.Levels[n]);
            Passenger(game.Levels[n]);
        }

        var ui = Add<GamePlayUi>("GamePlayUi");
        ui.playerObj = player;
        ui.PickUps = Many("PickUps", 8, true);
        // The flags carry the tag FlagsConut and each gets a Collider, so a flag can be passed as
        // the collider of an enter or stay command.
        ui.flags = Many("flags", 7, false, "FlagsConut");
        foreach (var flag in ui.flags) flag.AddComponent<Collider>();
        ui.PauseImage = Add<Image>("PauseImage", false);
        ui.LevelCompleteImage = Add<Image>("LevelCompleteImage", false);
        ui.LevelFailImage = Add<Image>("LevelFailImage", false);
        ui.ObjectiveImage = Add<Image>("ObjectiveImage");
        ui.loadingImage = Add<Image>("loadingImage", false);
        ui.FlagsCount = Add<Text>("FlagsCount");
        ui.LaserBtn = Add<Button>("LaserBtn");
        ui.AssistanceBtn = Add<Button>("AssistanceBtn");
        // The timer object starts hidden, so its Timer is not awoken and gets no Start or Update
        // until something shows TimerImage; it starts at 1 minute 59 seconds.
        ui.TimerImage = Obj("TimerImage", false);
        var timer = ui.TimerImage.AddComponent<Timer>();
        timer.Minute = 1;
        timer.Seconds = 59;
        timer.TimerText = Add<Text>("TimerText", true, ui.TimerImage);

        var level = Add<LevelManage>("LevelManage");
        level.FPS = fps;
        level.FPSPanel = Obj("FPSPanel");
        level.TPC = car;
        level.TPCPanel = Obj("TPCPanel");
        level.Camera = Obj("Camera");
        level.Point = Obj("Point", false);
        level.Soldiers = Many("Soldiers", 3, false);
        level.FPSposition = Obj("FPSposition").transform;
        level.FPSposition.position = new Vector3(40, 0, 25);
        // GameControl and LevelManage hold the same TPCPanel object, so hiding it through either
        // one is seen by both.
        Add<GameControl>("GameControl").TPCPanel = level.TPCPanel;

        var count = Add<CountUp>("CountUp");
        count.leaderBoardId = "playtime";
        count.RookieId = "rookie";
        count.EnthusiastId = "enthusiast";
        count.LoverId = "lover";
        count.AddictId = "addict";
        Add<OnTrigger>("OnTrigger");
        Add<HealthText>("HealthText");
    }

    // Each parking point holds the passenger who gets out there; only the first is shown.
    static void ParkingPoints(GameObject level, int count)
    {
        // Each point's Level1 holds the same array of all of that level's points, plus its own
        // passenger made as a child of the point. With count 2, the level gets Parking_Points0
        // shown and Parking_Points1 hidden, each with its own person.
        var points = new GameObject[count];
        for (int n = 0; n < count; n++) points[n] = Obj("Parking_Points" + n, n == 0, level);
        foreach (var point in points)
        {
            var parking = point.AddComponent<Level1>();
            parking.Parking_Points = points;
            parking.person = Passenger(point);
        }
    }

    static GameObject Passenger(GameObject parent)
    {
        // The Animator and CharacterMovement start disabled, so neither runs until a script
        // enables it. The walk Target is made under the same parent as the person, so the two are
        // siblings, and its position is set to (0, 0, 10).
        var person = Obj("person", true, parent);
        person.AddComponent<Animator>().enabled = false;
        var walk = person.AddComponent<CharacterMovement>();
        walk.enabled = false;
        walk.Target = Obj("Target", true, parent).transform;
        walk.Target.position = new Vector3(0, 0, 10);
        return person;
    }

    static void MainMenu()
    {
        Add<Main_Menu>("Main_Menu").loadingImage = Add<Image>("loadingImage", false);
    }

    static void LevelSelection()
    {
        Add<LevelManager>("LevelManager").LoadingImage = Add<Image>("LoadingImage", false);
        // The buttons are named Level_1 to Level_7, counting from 1, and all start not
        // interactable.
        for (int n = 1; n <= 7; n++) Add<Button>("Level_" + n).interactable = false;
    }
}
