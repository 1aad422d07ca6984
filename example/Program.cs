// The example host: does the engine's part that Unity's scenes and player would do, and no more. It builds
// each scene in code from the game's scripts, wired as the inspector would wire them (art is a blank
// placeholder), and plays it from commands on standard input, one a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every command that can run game code ends by honouring a pending Application.LoadLevel: Tap and
/// Frame call LoadRequested, so a scene asked for during that step is built before the next command
/// is read. Drive does not, so a load asked for from OnTriggerEnter waits for the next frame.
/// Static state outside PlayerLoop, such as Time.timeScale, PlayerPrefs and the scripts' static
/// fields, is never reset here and carries across scene loads.
/// </summary>
public static class Host
{
    // The build order, for Application.LoadLevel(int).
    public static readonly string[] Scenes = { "CarSelection", "BusSelection", "LevelSelection", "Scene1", "Scene2",
        "Scene3", "Scene4", "Scene5", "Scene6", "Scene7", "Scene8", "Scene9", "Scene10", "BusShowroom" };
    /// <summary>
    /// Each frame advances this much unscaled time; PlayerLoop.Frame multiplies it by
    /// Time.timeScale, so at time scale 0 the scripts see a deltaTime of 0.
    /// </summary>
    const float FrameSeconds = 0.05f;

    /// <summary>
    /// Reading stops at end of input or, checked before each read, once a script has called
    /// Application.Quit. An exception from one command, such as a missing argument or an unknown
    /// scene, is printed with that command and the next line is read, so one bad command does not
    /// end the session.
    /// </summary>
    static void Main()
    {
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null)
        {
            try { Command(line); }
            catch (Exception e) { Console.Error.WriteLine(line + ": " + e.Message); }
        }
    }

    public static void Command(string line)
    {
        // Empty entries are dropped, so repeated spaces are harmless and a blank line yields no
        // words, whose FirstOrDefault is null and is ignored below; a missing argument throws on
        // words[1] or words[2].
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "load": Load(words[1]); break;
            case "tap": Tap(words[1], words[2]); break;
            // Only the names in KeyCode, Escape and R, parse; any other name throws.
            case "key": Key(Enum.Parse<KeyCode>(words[1])); break;
            // Find gives null for a name that is absent or not active in the hierarchy, and Drive
            // then throws when it reaches the target's position, which Main reports.
            case "drive": Drive(GameObject.Find(words[1])); break;
            // The invariant culture makes "0.5" parse the same under any locale.
            case "run": Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
            case "show": Show(); break;
            case null: break;
            default: Console.Error.WriteLine("unknown command: " + line); break;
        }
    }

    /// <summary>
    /// An unknown name throws before the current scene is touched. The index and name are set
    /// before the builder runs, and the new scripts wake only on the next frame, so their Awake and
    /// Start already see the new level.
    /// </summary>
    public static void Load(string scene)
    {
        int index = Array.IndexOf(Scenes, scene);
        if (index < 0) throw new ArgumentException("no scene " + scene);
        // Clearing must come first: each new GameObject registers itself in PlayerLoop's list as
        // it is built, so clearing afterwards would unload the new scene too.
        PlayerLoop.Clear();
        // Dropping the request here keeps a load asked for in the old scene from firing again
        // after the new scene's first frame.
        Application.levelToLoad = null;
        Application.loadedLevel = index;
        Application.loadedLevelName = scene;
        switch (scene)
        {
            case "CarSelection": CarSelection(); break;
            case "BusSelection": BusSelection(); break;
            case "BusShowroom": BusShowroom(); break;
            case "LevelSelection": Make("LevelSelection").AddComponent<levelSelection>(); break;
            // Scene1 to Scene10 share one layout; only loadedLevel and loadedLevelName tell them
            // apart.
            default: Level(); break;
        }
    }

    /// <summary>
    /// An int is a build index into Scenes and a string a scene name; with no request nothing
    /// happens. Load resets levelToLoad, so each request is served once.
    /// </summary>
    static void LoadRequested()
    {
        if (Application.levelToLoad is int index) Load(Scenes[index]);
        else if (Application.levelToLoad is string name) Load(name);
    }

    // A tap reaches OBJECT's scripts only through a shown button whose OnClick calls METHOD there.
    static void Tap(string target, string method)
    {
        // Objects without a Button give null and are dropped. Matching is by the target's name and
        // the method, and the first shown match wins: Buy500, Buy1000 and Buy1500 all call
        // Purchase on CarSelectionManager, so that tap works while any of them is active.
        var button = PlayerLoop.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Button>())
            .FirstOrDefault(b => b != null && b.target.name == target && b.onClick == method);
        if (button == null) throw new InvalidOperationException("no button shown for " + target + " " + method);
        // Every script on the target with a parameterless method of that name runs; a name no
        // script has does nothing, without error. No frame runs, so what a script does in Update
        // shows only after a following run.
        button.target.SendMessage(method);
        // A scene the tapped method asks for is loaded at once, so loadedLevelName can be checked
        // straight after the tap.
        LoadRequested();
    }

    static void Run(float seconds)
    {
        // Seconds are rounded to whole frames: run 1 plays 20, run 0.05 plays 1, and run 0.02 (0.4
        // frames) plays none.
        for (int i = 0; i < Math.Round(seconds / FrameSeconds); i++) Frame();
    }

    static void Frame()
    {
        PlayerLoop.Frame(FrameSeconds);
        // Loading after the frame means the new scene replaces the old one before the next
        // command; its scripts wake on the following frame.
        LoadRequested();
    }

    /// <summary>
    /// The key is held for exactly one frame, so GetKey sees it in that frame's Update calls only.
    /// </summary>
    static void Key(KeyCode key)
    {
        Input.SetKey(key, true);
        Frame();
        Input.SetKey(key, false);
    }

    // The player's bus drives into the object's trigger, unless its rigidbody holds it in place.
    static void Drive(GameObject target)
    {
        // First throws when no object is tagged Player, as in the menu scenes. Any constraint
        // other than None, such as FreezePosition while a child boards, refuses the move and sends
        // no trigger.
        var bus = PlayerLoop.Objects.First(o => o.tag == "Player");
        if (bus.GetComponent<Rigidbody>().constraints != RigidbodyConstraints.None)
        {
            Console.Error.WriteLine("the bus is held in place");
            return;
        }
        // Setting the position carries the bus's children by the same offset: with a boarded child
        // parented at z 20, driving to BusStop2 at z 40 moves the child to z 40 too. The bus moves
        // before the contact, so OnTriggerEnter sees the new position.
        bus.transform.position = target.transform.position;
        PlayerLoop.Trigger(bus, target);
    }

    static void Show()
    {
        // Only objects active in the hierarchy are listed, and saved values below come out in key
        // order from PlayerPrefs' sorted store.
        var active = PlayerLoop.Objects.Where(o => o.activeInHierarchy).ToList();
        Console.WriteLine("objects: " + string.Join(", ", active.Select(o => o.name)));
        foreach (var o in active)
        {
            string seen = "";
            var renderer = o.GetComponent<Renderer>();
            // Position is shown only for rendered objects and cameras.
            if (renderer != null || o.GetComponent<Camera>() != null) seen += " " + o.transform.position;
            // These patterns are false when there is no component, no texture, or no clip played
            // yet, so nothing is added for them.
            if (renderer?.material.mainTexture is Texture paint) seen += " texture " + paint.name;
            if (o.GetComponent<Text>() is Text text && text.enabled) seen += " \"" + text.text + "\"";
            if (o.GetComponent<Animation>()?.playing is string clip) seen += " clip " + clip;
            if (o.GetComponent<AudioSource>()?.isPlaying == true) seen += " sound played";
            if (o.GetComponent<Button>() is Button button) seen += " tap " + button.target.name + " " + button.onClick;
            // An object gets a detail line only when at least one check above added to it.
            if (seen != "") Console.WriteLine("  " + o.name + ":" + seen);
        }
        Console.WriteLine("banners: " + string.Join(", ", admob.Admob.Instance().banners));
        Console.WriteLine("saved: " + string.Join(", ", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value)));
        Console.WriteLine("level: " + Application.loadedLevel + " " + Application.loadedLevelName + ", time scale " + Time.timeScale);
    }

    /// <summary>
    /// With a parent, at is an offset from the parent's position, and the parent is set afterwards,
    /// keeping that world position. An inactive object, and everything under it, is skipped by
    /// frames, Find, Tap and Show.
    /// </summary>
    static GameObject Make(string name, Vector3 at = default, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = parent == null ? at : parent.transform.position + at;
        o.transform.parent = parent?.transform;
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// The Renderer is what makes Show print the object's position and paint.
    /// </summary>
    static GameObject Visible(string name, Vector3 at = default, GameObject parent = null)
    {
        var o = Make(name, at, parent);
        o.AddComponent<Renderer>();
        return o;
    }

    /// <summary>
    /// Placed under a panel, the button is shown, and so tappable, only while that panel is active.
    /// </summary>
    static GameObject Button(string name, GameObject target, string onClick, GameObject parent = null, bool active = true)
    {
        var o = Make(name, parent: parent, active: active);
        var button = o.AddComponent<Button>();
        button.target = target;
        button.onClick = onClick;
        return o;
    }

    /// <summary>
    /// The MainCamera tag is how Camera.main finds it.
    /// </summary>
    static Camera MainCamera(Vector3 at) => Make("Main Camera", at, tag: "MainCamera").AddComponent<Camera>();

    /// <summary>
    /// Each call makes new textures named Paint0 to Paint2; scenes and tests compare them by name.
    /// </summary>
    static Texture[] Paints() => Enumerable.Range(0, 3).Select(i => new Texture { name = "Paint" + i }).ToArray();

    /// <summary>
    /// Five waypoints numbered 1 to 5, each placed at at(i).
    /// </summary>
    static Transform[] Points(string name, Func<int, Vector3> at) =>
        Enumerable.Range(1, 5).Select(i => Make(name + i, at(i)).transform).ToArray();

    static void CarSelection()
    {
        MainCamera(new Vector3(0, 1, -15));
        var cars = Make("CarSelectionManager").AddComponent<CarSelectionManager>();
        Button("NextButton", cars.gameObject, "Next");
        Button("PreviousButton", cars.gameObject, "Previous");
        // Four cars 10 units apart, at x 0, 10, 20 and 30, priced by index from the array below;
        // after moving to car 1 the test finds the camera near x 10.
        cars.objects = Enumerable.Range(0, 4).Select(i => Visible("Car" + i, new Vector3(10 * i, 0, 0))).ToArray();
        cars.price = new[] { 0, 500, 1000, 1500 };
        cars.totalCoinsText = Make("CoinsText").AddComponent<Text>();
        cars.selectBtn = Button("Select", cars.gameObject, "Select");
        cars.purchaseBtn = Button("Purchase", cars.gameObject, "Purchase");
        // The three price buttons all send the same Purchase message to the manager.
        cars.btn500 = Button("Buy500", cars.gameObject, "Purchase");
        cars.btn1000 = Button("Buy1000", cars.gameObject, "Purchase");
        cars.btn1500 = Button("Buy1500", cars.gameObject, "Purchase");
        // The coins panel starts hidden.
        cars.addCoinsPanel = Make("AddCoinsPanel", active: false);
    }

    static void BusSelection()
    {
        MainCamera(new Vector3(0, 1, -15));
        var paints = Make("BusSelectionManager").AddComponent<BusSelectionManager>();
        paints.bus = Visible("Bus");
        paints.busTextures = Paints();
        Button("NextButton", paints.gameObject, "Next");
        Button("PreviousButton", paints.gameObject, "Previous");
        paints.selectButton = Button("SelectButton", paints.gameObject, "Select");
        // LockButton has no Button component, so no tap can reach it.
        paints.lockButton = Make("LockButton");
        // QuitPanel starts hidden, so its Yes and No buttons cannot be tapped until a script shows
        // it.
        paints.quitPannel = Make("QuitPanel", active: false);
        Button("YesButton", paints.gameObject, "OnYes", paints.quitPannel);
        Button("NoButton", paints.gameObject, "OnNo", paints.quitPannel);
    }

    static void BusShowroom()
    {
        // Taps address this object as BusSelection, although the scene loaded is BusShowroom.
        var showroom = Make("BusSelection").AddComponent<BusSelection>();
        showroom.mainCamera = MainCamera(new Vector3(0, 1, -15));
        // Bus1 starts at the origin, where MainPoint is.
        showroom.Bus1 = Visible("Bus1");
        showroom.Bus2 = Visible("Bus2", new Vector3(-50, 0, 0));
        // Bus2 and Bus3 wait off-screen at Point1; each Next slides one out to Point2 and the next in.
        showroom.Bus3 = Visible("Bus3", new Vector3(-50, 0, 0));
        showroom.Vehicals = new[] { showroom.Bus1, showroom.Bus2, showroom.Bus3 };
        showroom.Next = Button("Next", showroom.gameObject, "OnNext");
        showroom.Back = Button("Back", showroom.gameObject, "onBack");
        showroom.SelectBus = Button("SelectBus", showroom.gameObject, "onSelectBus");
        // Both price tags start hidden.
        showroom.Bus2Price = Make("Bus2Price", active: false);
        showroom.Bus3Price = Make("Bus3Price", active: false);
        showroom.mainPoint = Make("MainPoint").transform;
        showroom.Point1 = Make("Point1", new Vector3(-50, 0, 0)).transform;
        showroom.Point2 = Make("Point2", new Vector3(50, 0, 0)).transform;
    }

    // Scene1 to Scene10: the bus, two stops 20 units apart with a child at each, and the school.
    static void Level()
    {
        MainCamera(new Vector3(0, 10, -10));
        // Drive looks for the Player tag, the collider is handed to the other side of each trigger
        // contact, and the rigidbody's constraints decide whether Drive may move the bus.
        var bus = Make("Bus", tag: "Player");
        bus.AddComponent<Collider>();
        bus.AddComponent<Rigidbody>();
        var movements = bus.AddComponent<BusMovements>();
        movements.busTextures = Paints();
        movements.BusBody = Visible("BusBody", parent: bus);
        movements.busObjects = Make("BusObjects", parent: bus);
        // The door sits 1 unit along x from the bus, so at BusStop1 (bus at z 20) it is at (1, 0,
        // 20), the same spot as that stop's last pick point, (6 - 5, 0, 20).
        var door = Make("Door", new Vector3(1, 0, 0), bus);
        door.AddComponent<Animation>();
        var doorScript = door.AddComponent<doorMovement>();
        doorScript.openDoorAnim = new AnimationClip { name = "DoorOpen" };
        doorScript.closeDoorAnim = new AnimationClip { name = "DoorClose" };
        doorScript.doorCloseSound = door.AddComponent<AudioSource>();
        // The school, 60 units down the road, has only a collider and the SchoolStop tag, no stop
        // script.
        Make("School", new Vector3(0, 0, 60), tag: "SchoolStop").AddComponent<Collider>();
        for (int n = 1; n <= 2; n++)
        {
            // n = 1 and 2 put the stops at z 20 and z 40, each child 6 units to the side at x 6.
            int z = 20 * n;
            var stop = Make("BusStop" + n, new Vector3(0, 0, z), tag: "BusStop");
            stop.AddComponent<Collider>();
            stop.AddComponent<BusStop>().playerBus = bus;
            stop.AddComponent<BusStops>();
            var kid = Visible("Kid" + n, new Vector3(6, 0, z)).AddComponent<KidAnimMovement>();
            // stopNo ties the child to its stop: after BusStop1 only Kid1 moves.
            kid.stopNo = n;
            kid.kid = kid.gameObject;
            kid.Bus = bus;
            kid.KidAnim = kid.gameObject.AddComponent<Animator>();
            // From the stop to the bus door, then from the door at school into the school.
            kid.kidsPickingPoints = Points("Kid" + n + "Pick", i => new Vector3(6 - i, 0, z));
            // Both children share the drop points (2, 0, 60) to (6, 0, 60); after the mission each
            // ends near Drop5.
            kid.kidsDroppingPoints = Points("Kid" + n + "Drop", i => new Vector3(1 + i, 0, 60));
        }
        // reward pays its default dollarsPerStop, as nothing sets it here.
        Make("Reward").AddComponent<reward>();

        var missionFailed = Make("MissionFailed", active: false);
        // One loading screen, shown at first, is shared by the pause panel and the level
        // controller.
        var loading = Make("Loading");
        var timer = Make("GameTimer").AddComponent<GameTimer>();
        // A two-minute setting; after half a second the timer text reads "2 :59".
        timer.min = 2;
        timer.TimerText = Make("TimerText").AddComponent<Text>();
        timer.GameStartText = Make("GameStartText").AddComponent<Text>();
        timer.GameStartText.text = "Start";
        timer.MissionFailedPannel = missionFailed;

        var pause = Make("PausePannel").AddComponent<PausePannel>();
        pause.PauseMenu = Make("PauseMenu", active: false);
        pause.MissionFailedPannel = missionFailed;
        pause.loadingPannel = loading;
        Button("PauseButton", pause.gameObject, "OnPause");
        // Resume, Home, Replay and Rate sit under the hidden PauseMenu, so they can only be tapped
        // once OnPause has shown it.
        Button("ResumeButton", pause.gameObject, "OnResume", pause.PauseMenu);
        Button("HomeButton", pause.gameObject, "onHome", pause.PauseMenu);
        Button("ReplayButton", pause.gameObject, "onReplay", pause.PauseMenu);
        Button("RateButton", pause.gameObject, "onRateUs", pause.PauseMenu);
        // The failure panel's buttons call the same PausePannel methods as the pause menu.
        Button("FailedHomeButton", pause.gameObject, "onHome", missionFailed);
        Button("FailedReplayButton", pause.gameObject, "onReplay", missionFailed);

        var level = Make("LevelController").AddComponent<levelController>();
        level.MissionCompletePannel = Make("MissionComplete");
        level.rateUsPannel = Make("RateUs", parent: level.MissionCompletePannel);
        // This QuitPanel shares its name with the one in BusSelection, so one name serves both
        // scenes in the tests.
        level.quitPannel = Make("QuitPanel");
        level.loadingPannel = loading;
        Button("RateYesButton", level.gameObject, "onRateUsYes", level.rateUsPannel);
        Button("LaterButton", level.gameObject, "onLater", level.rateUsPannel);
        Button("NextLevelButton", level.gameObject, "onNext", level.MissionCompletePannel);
        Button("ReplayLevelButton", level.gameObject, "onReplay", level.MissionCompletePannel);
        Button("QuitYesButton", level.gameObject, "onQuitYes", level.quitPannel);
        Button("QuitNoButton", level.gameObject, "onQuitNo", level.quitPannel);

        var guide = Make("GamesInstruction").AddComponent<GamesInstruction>();
        guide.InstuctPannel = Make("Instructions");
        guide.PadelB = Button("PedalButton", guide.gameObject, "Padel", guide.InstuctPannel);
        // Only the pedal button starts shown; the others are created inactive, and the arrow below
        // is a child of the instructions, 2 units up.
        guide.ReverseB = Button("ReverseButton", guide.gameObject, "Reverse", guide.InstuctPannel, false);
        guide.brakeB = Button("BrakeButton", guide.gameObject, "Brake", guide.InstuctPannel, false);
        guide.navB = Button("NavigationButton", guide.gameObject, "Navigation", guide.InstuctPannel, false);
        guide.MoneyB = Make("MoneyButton");
        guide.Arrow = Visible("Arrow", new Vector3(0, 2, 0), guide.InstuctPannel);
        guide.NowAction = false;

        // The bird starts 10 units from its centre along x, at the same height.
        var circling = Visible("Bird", new Vector3(10, 5, 30)).AddComponent<CircleMovement>();
        circling.targetPoint = Make("BirdCentre", new Vector3(0, 5, 30)).transform;
    }
}

// A UI button, as a scene wires it: its OnClick calls one method on the target's scripts.
public class Button : Component
{
    /// <summary>
    /// Tap matches this object by name, so two targets sharing a name are not told apart.
    /// </summary>
    public GameObject target;
    /// <summary>
    /// The method sent to the target's scripts, once per tap.
    /// </summary>
    public string onClick;
}
