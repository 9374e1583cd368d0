/*
 * Builds the "menu" and "game" scenes from code and registers both builders with Host under those
 * names. Obj, Add, Label and Wire are the small constructors everything else uses. Fill uses
 * reflection to give each empty inspector field of a script a named child object, recursing into
 * the game's own component types, so most UI exists by the time a builder wires buttons to it.
 * Menu and Game therefore call Fill on a script first and then read its fields. Game builds the
 * managers and UI, eight inactive car templates and a rival, then World adds the props and smaller
 * UI.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Assets.Source.Misc;
using Assets.Source.Missions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.Water;
using Object = UnityEngine.Object;

/// <summary>
/// Builds the "menu" and "game" scenes as the editor would have saved them: the scripts with their
/// inspector fields filled, UI objects as named children, empty placeholders for the art.
/// </summary>
public static class Scenes
{
    // Fields the scripts set while running; the builders leave them empty.
    static readonly string[] Runtime = { "playerTransform", "botTransform", "carToEvacuate", "target" };

    // Component types the builders set by hand (scene objects, not UI children).
    static readonly Type[] Manual = { typeof(Terrain), typeof(Rigidbody), typeof(Collider), typeof(MonoPull), typeof(CarView),
        typeof(CarEvacuation), typeof(MenuController), typeof(RCCCarControllerV2), typeof(TowController) };

    public static void Register()
    {
        Host.RegisterScene("menu", Menu);
        Host.RegisterScene("game", Game);
    }

    /// <summary>
    /// The active object named name, or a clone of it ("name(Clone)"); null when there is none.
    /// </summary>
    public static GameObject Find(string name)
    {
        // Host.Objects() order decides which of several matches wins. Inactive objects are
        // skipped, including the car templates and the children of the inactive Prefabs holder.
        return Host.Objects().Find(o => o.activeInHierarchy && (o.name == name || o.name == name + "(Clone)"));
    }

    public static T Find<T>(string name) where T : Component
    {
        GameObject go = Find(name);
        // Returns null both when no active object has the name and when that object lacks a T.
        return go == null ? null : go.GetComponent<T>();
    }

    public static GameObject Obj(string name, Transform parent)
    {
        // A child of a RectTransform gets one too, as UI children have; SetParent with false keeps
        // the new object's local position and scale rather than its world ones.
        GameObject go = parent is RectTransform ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        return go;
    }

    public static T Add<T>(string name, Transform parent) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    public static Text Label(GameObject go, string text)
    {
        Text t = go.AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Button Wire(Button b, UnityAction action)
    {
        b.onClick.AddListener(action);
        return b;
    }

    public static Button Wire(GameObject go, UnityAction action)
    {
        // Reuses a Button already on the object. Each call adds one more listener, so wiring twice
        // runs the action twice.
        return Wire(go.GetComponent<Button>() ?? go.AddComponent<Button>(), action);
    }

    /// <summary>
    /// Sets a field by name, private [SerializeField] ones too.
    /// </summary>
    public static void Set(object o, string field, object value)
    {
        // If no instance field has that name, GetField returns null and SetValue throws a
        // NullReferenceException.
        o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, value);
    }

    /// <summary>
    /// For each empty inspector field (public or [SerializeField]) of type GameObject, Transform or a
    /// component, adds a child of parent (else of c) named after the field, with that component,
    /// and assigns it; only the fields named in only, when given. A GameObject field whose name
    /// ends with "Button" gets a Button; a crane scrollbar gets its Scrollbar; the game's own
    /// components are filled the same way.
    /// </summary>
    public static void Fill(Component c, Transform parent = null, params string[] only)
    {
        parent = parent ?? c.transform;
        // Walks the class and its base classes down to MonoBehaviour, which is left out;
        // DeclaredOnly lists each field once, on the class that declares it.
        for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                Type ft = f.FieldType;
                bool inspector = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
                // Abstract component types are skipped because AddComponent cannot create them.
                bool unity = ft == typeof(GameObject) || (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract);
                // A Manual type matches its subclasses too, so a BoxCollider field is skipped
                // through Collider. The Unity null check leaves a set field alone, so a second
                // Fill with fewer restrictions only fills what the first one left empty.
                if (!inspector || !unity || Array.Exists(Manual, m => m.IsAssignableFrom(ft)) || Array.IndexOf(Runtime, f.Name) >= 0
                    || (only.Length > 0 && Array.IndexOf(only, f.Name) < 0) || (Object)f.GetValue(c) != null)
                {
                    continue;
                }
                GameObject go = Obj(f.Name, parent);
                if (ft == typeof(GameObject))
                {
                    if (f.Name.EndsWith("Button"))
                    {
                        go.AddComponent<Button>();
                    }
                    f.SetValue(c, go);
                    continue;
                }
                if (ft == typeof(Transform))
                {
                    f.SetValue(c, go.transform);
                    continue;
                }
                // A crane scrollbar's object also gets a plain Scrollbar, added before it; the
                // console's drag command sets that one.
                if (typeof(LoggingTruckManipulatorScrollbar).IsAssignableFrom(ft))
                {
                    go.AddComponent<Scrollbar>();
                }
                Component n = go.AddComponent(ft);
                f.SetValue(c, n);
                // Only components from the game's assembly are filled in turn, under their own
                // object; engine and UI components are not.
                if (ft.Assembly == typeof(GameManager).Assembly)
                {
                    Fill(n);
                }
            }
        }
    }

    /// <summary>
    /// The save holder: its Awake keeps it across scene loads and loads the progress.
    /// </summary>
    public static PlayerData MakePlayerData()
    {
        PlayerData pd = new GameObject("PlayerData").AddComponent<PlayerData>();
        // The array length comes from PlayerData. Mission i pays 500 + 100 * i (500, 600, 700,
        // ...) and finishes at location 1 + i % 3, cycling through 1, 2 and 3, so location 0 is
        // never a finish.
        for (int i = 0; i < pd.missions.Length; i++)
        {
            pd.missions[i] = new Mission { reward = 500 + 100 * i, finishCity = new City { location = (PlayerData.Location)(1 + i % 3) } };
        }
        return pd;
    }

    public static void Menu()
    {
        MakePlayerData();
        GameObject canvas = new GameObject("MenuCanvas", typeof(RectTransform));
        MenuController menu = canvas.AddComponent<MenuController>();
        // Fill must come first: it creates the panels that the next lines reach through
        // menu.mainPanel, garagePanel and upgradePanel.
        Fill(menu);
        Wire(Obj("MissionsButton", menu.mainPanel.transform), menu.MissionsRegime);
        Wire(Obj("FreeRideButton", menu.mainPanel.transform), menu.FreeRegime);

        // The garage: a stat Text's parent row is shown or hidden with it.
        Transform gp = menu.garagePanel.transform;
        GarageMenu garage = menu.garagePanel.AddComponent<GarageMenu>();
        // Each stat Text sits inside its own row object under the garage panel.
        garage.EngineText = Add<Text>("EngineText", Obj("EngineRow", gp).transform);
        garage.BreaksText = Add<Text>("BreaksText", Obj("BreaksRow", gp).transform);
        garage.TiresText = Add<Text>("TiresText", Obj("TiresRow", gp).transform);
        garage.CapacityText = Add<Text>("CapacityText", Obj("CapacityRow", gp).transform);
        Button buy = Wire(Obj("BuyButton", gp), garage.ClickButtonBuy);
        // The cost Text is a child of the buy button.
        garage.CostText = Add<Text>("CostText", buy.transform);
        // Runs after the texts are set, so Fill leaves them alone and only creates the garage's
        // remaining fields, such as the buttons wired below.
        Fill(garage);
        // Eight cars, matching by index the eight entries of SpeedList and KList and the eight car
        // templates of the game scene.
        garage.CarList = new List<GameObject>();
        for (int i = 0; i < 8; i++)
        {
            garage.CarList.Add(Obj("Car" + (i + 1), gp));
        }
        garage.TrailerList = new List<GameObject> { Obj("Trailer1", gp), Obj("Trailer2", gp) };
        garage.SpeedList = new List<float> { 80, 90, 100, 110, 120, 130, 140, 150 };
        garage.KList = new List<float> { 5, 5, 6, 6, 7, 7, 8, 8 };
        Wire(garage.Earn, garage.EarnButton);
        Wire(garage.cheatButton, garage.ClickButtonCheat);
        // Arrow 0 is left and arrow 1 is right; ShowType 1 shows trailers and ShowType 0 the
        // garage.
        Wire(garage.LeftButton, () => garage.ClickButtonArrow(0));
        Wire(garage.RightButton, () => garage.ClickButtonArrow(1));
        Wire(garage.BtnTrailers, () => garage.ShowType(1));
        Wire(garage.BtnGarage, () => garage.ShowType(0));
        Wire(garage.BtnUpgrades, menu.OpenUpgrade);

        UpgradeController upgrade = menu.upgradePanel.AddComponent<UpgradeController>();
        // MenuController is in Manual, so Fill would not set this link; it is assigned by hand.
        upgrade.menu = menu;
        Fill(upgrade);
        Wire(upgrade.engineButton, upgrade.UpgradeEngine);
        Wire(upgrade.breaksButton, upgrade.UpgradeBreaks);
        Wire(upgrade.towButton, upgrade.UpgradeSteering);
        Wire(upgrade.Earn, upgrade.EarnButton);
        Wire(upgrade.garageButton, menu.OpenGarage);
        Wire(upgrade.startButton, menu.StartGame);
        Wire(upgrade.missionButton, menu.MissionsRegime);
        // Both side panels start hidden once wired; the main panel stays shown.
        menu.garagePanel.SetActive(false);
        menu.upgradePanel.SetActive(false);
    }

    public static void Game()
    {
        // A PlayerData kept from the menu is reused; one is built only when the game scene is
        // loaded with none.
        if (PlayerData.instance == null)
        {
            MakePlayerData();
        }
        Terrain terrain = new GameObject("Terrain").AddComponent<Terrain>();
        City[] cities = new City[4];
        for (int i = 0; i < cities.Length; i++)
        {
            Transform city = Obj("City" + (i + 1), null).transform;
            // Cities stand 1000 apart in x and 500 in z, so City4 is at (3000, 0, 1500); each bot
            // spawn point is 10 units along the city's local x. City i gets location i, so the
            // mission finish locations 1 to 3 from MakePlayerData match City2 to City4.
            city.position = new Vector3(1000 * i, 0, 500 * i);
            cities[i] = new City { location = (PlayerData.Location)i, spawnPoint = Obj("SpawnPoint", city).transform, spawnPointBot = Obj("SpawnPointBot", city).transform };
            cities[i].spawnPointBot.localPosition = new Vector3(10, 0, 0);
        }
        new GameObject("MissionManager").AddComponent<MissionManager>().cityPoints = cities;

        GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
        GameObject managers = new GameObject("GameManager");
        GameManager gm = managers.AddComponent<GameManager>();
        // All of GameManager's empty inspector fields become children of Canvas. The terrain is
        // assigned afterwards because Terrain is in Manual.
        Fill(gm, canvas.transform);
        gm.terrain = terrain;
        Label(gm.lose_screen, "YOU LOSE");
        Label(gm.loseFreeRideTask, "TASK FAILED");
        Label(gm.Loading, "LOADING...");
        // winMenu and taskCompletionMenu are components, so their labels go on their objects.
        Label(gm.winMenu.gameObject, "MISSION COMPLETE");
        Label(gm.taskCompletionMenu.gameObject, "TASK COMPLETE");
        Label(gm.lightOff, "LIGHTS OFF");
        Label(gm.lightNear, "LIGHTS NEAR");
        Label(gm.lightFar, "LIGHTS FAR");
        // These screens, messages and tutorials, and the on-state toggles, start hidden.
        foreach (GameObject go in new[] { gm.lose_screen, gm.loseFreeRideTask, gm.lostLogMessage, gm.Loading, gm.winMenu.gameObject,
            gm.taskCompletionMenu.gameObject, gm.tutorialObject, gm.tutorialLogging, gm.tutorialTow, gm.lightNear, gm.lightFar,
            gm.lowOnButton, gm.diffLockOnButton, gm.popUp.gameObject, gm.textPopUp.gameObject })
        {
            go.SetActive(false);
        }
        // The on and off button of each pair call the same method.
        Wire(gm.lowOnButton, gm.LowGear);
        Wire(gm.lowOffButton, gm.LowGear);
        Wire(gm.diffLockOnButton, gm.DiffLock);
        Wire(gm.diffLockOffButton, gm.DiffLock);
        // The timer starts running with 120 remaining.
        gm.timer.residualTime = 120;
        gm.timer.timerActive = true;
        // Two free-ride tasks, finishing at City2 and City3.
        gm.freeRideTaskController.tasks = new[]
        {
            new Mission { reward = 300, finishCity = cities[1] },
            new Mission { reward = 400, finishCity = cities[2] }
        };
        gm.resPoints = new Transform[3];
        for (int i = 0; i < gm.resPoints.Length; i++)
        {
            gm.resPoints[i] = Obj("ResetPoint" + (i + 1), null).transform;
            // Reset point i stands 50 units along x from city i: (50, 0, 0), (1050, 0, 500) and
            // (2050, 0, 1000).
            gm.resPoints[i].position = new Vector3(1000 * i + 50, 0, 500 * i);
        }
        managers.AddComponent<RCCResetScene>();
        managers.AddComponent<WinchLogic>();
        managers.AddComponent<PauseMaster>();
        managers.AddComponent<FogOfWar>();
        managers.AddComponent<DayNight>();
        AudioManager audio = managers.AddComponent<AudioManager>();
        Fill(audio);
        audio.clips = new[] { new AudioClip("win"), new AudioClip("fail"), new AudioClip("hydraulic") };
        GameObject camera = new GameObject("MainCamera");
        camera.AddComponent<RCCCarCamera>();
        camera.AddComponent<RCCCamManager>();

        // The pool: child "Popup" holds the inactive template the pool clones.
        MonoPull pull = new GameObject("Pool").AddComponent<MonoPull>();
        GameObject template = Obj("PopupText", Obj("Popup", pull.transform).transform);
        // The template stays inactive; its InGamePopup gets the Text on the same object.
        template.SetActive(false);
        Text popupText = template.AddComponent<Text>();
        template.AddComponent<InGamePopup>().text = popupText;
        // MonoPull is in Manual, so the pool is assigned by hand.
        gm.pull = pull;

        gm.cars = new CarView[8];
        for (int i = 0; i < gm.cars.Length; i++)
        {
            // Car(i) makes the template for CarType i, so cars is indexed by car type.
            gm.cars[i] = Car(i, gm);
        }
        RivalController rivals = managers.AddComponent<RivalController>();
        // The rival drives Truck4, the template with a trailer, from City1's location to City2's,
        // starting at City1's bot spawn point, with no waypoints.
        rivals.rivals = new List<Rival> { new Rival { fromPoint = cities[0].location, toPoint = cities[1].location,
            rivalCar = gm.cars[3].gameObject, startPosition = cities[0].spawnPointBot, rivalWaypoints = new List<Transform>() } };
        // World runs last: it finds the canvas through gm.moneyText, which the Fill above created.
        World(gm);
    }

    /// <summary>
    /// A car template (inactive): Track1 the tow truck, Track2 the logging truck, Track3 the timber
    /// truck, Track4 (the rival) with a trailer.
    /// </summary>
    static CarView Car(int i, GameManager gm)
    {
        GameObject car = new GameObject("Truck" + (i + 1));
        // The car is made inactive before its scripts are added, so it stays a template that
        // Scenes.Find never returns.
        car.SetActive(false);
        car.tag = "Player";
        car.AddComponent<BoxCollider>();
        Rigidbody rb = car.AddComponent<Rigidbody>();
        rb.mass = 8000;
        car.AddComponent<RCCCarControllerV2>();
        car.AddComponent<RCCCarCameraConfig>();
        car.AddComponent<TagMaster>();
        car.AddComponent<CargoDamage>();
        // KostilBody is handed the truck's own Rigidbody.
        car.AddComponent<KostilBody>().SelfRigidbody = rb;
        Add<RCCWheelCollider>("WheelLeft", car.transform);
        Add<RCCWheelCollider>("WheelRight", car.transform);
        foreach (string fx in new[] { "ExhaustParticles", "DirtParticles" })
        {
            // Each effect is a holder with an inactive Particles child.
            Add<ParticleSystem>("Particles", Obj(fx, car.transform).transform).gameObject.SetActive(false);
        }
        HeadLights lights = Add<HeadLights>("HeadLights", car.transform);
        // Fill creates the light objects, which then start switched off.
        Fill(lights);
        lights.nearLight.SetActive(false);
        lights.farLight.SetActive(false);
        // Only the first four templates get type-specific parts; Truck5 to Truck8 keep just the
        // shared ones above.
        if (i == 0)
        {
            TowTruck(car, gm);
        }
        else if (i == 1)
        {
            Crane<LoggingTruckManipulator>(car, gm.loggingTruckGUI.transform);
            car.AddComponent<LoggingTruckModification>();
            // The jaw's trigger hand is parented to unit4_top, which Crane has already created.
            GameObject hand = Obj("hand", car.GetComponent<LoggingTruckManipulator>().unit4_top);
            hand.AddComponent<BoxCollider>().isTrigger = true;
            // ObjectBreaker's UI goes into the logging truck GUI.
            Fill(hand.AddComponent<ObjectBreaker>(), gm.loggingTruckGUI.transform);
            GameObject cart = Obj("LogsCart", car.transform);
            cart.AddComponent<BoxCollider>().isTrigger = true;
            cart.AddComponent<LogsLoadTrigger>();
            // The logs cart trigger contains a second trigger, the bed that LogTrigger sits on.
            GameObject bed = Obj("LogTrigger", cart.transform);
            bed.AddComponent<BoxCollider>().isTrigger = true;
            bed.AddComponent<LogTrigger>();
        }
        else if (i == 2)
        {
            Crane<TimberTruckManipulator>(car, gm.timberTruckCraneGUI.transform);
            car.AddComponent<TimberTruckModification>();
            // The timber truck also gets TimberTruckKostilBody, with the same Rigidbody.
            car.AddComponent<TimberTruckKostilBody>().SelfRigidbody = rb;
        }
        else if (i == 3)
        {
            GameObject trailer = Obj("Trailer", car.transform);
            // Only the rival template carries a trailer, accepting "Logs" cargo.
            trailer.AddComponent<TrailerMaster>().cargoTypes = new[] { "Logs" };
            trailer.AddComponent<Rigidbody>().mass = 2000;
            trailer.AddComponent<RCCTruckTrailer>();
        }
        CarView view = car.AddComponent<CarView>();
        view.type = (CarType)i;
        return view;
    }

    static void TowTruck(GameObject car, GameManager gm)
    {
        Transform gui = gm.towGUI.transform;
        TowController tow = car.AddComponent<TowController>();
        // The attach button and its label live in the tow GUI.
        tow.attachCar = Add<Button>("attachCar", gui);
        Label(Obj("attachCarText", tow.attachCar.transform), "ATTACH");
        // The button reaches the spawned truck's controller, as its listener in the scene would.
        Wire(tow.attachCar, () => Object.FindObjectOfType<TowController>().ClickedAttach());
        GameObject towButton = Add<RCCUIDashboardButton>("towObject", gui).gameObject;
        Wire(towButton, towButton.GetComponent<RCCUIDashboardButton>().ChangeTow);
        // towObject and timer are set by name. The timer is the GameManager's, so Fill does not
        // make a separate one.
        Set(tow, "towObject", towButton);
        Set(tow, "timer", gm.timer);
        tow.standartOffset = new Vector3(0, 2, 6);
        // Fill then creates the remaining tow fields under the car, including the two tow tips
        // that get trigger colliders below.
        Fill(tow);
        tow.towTipLeft.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        tow.towTipRight.gameObject.AddComponent<BoxCollider>().isTrigger = true;

        Manipulator m = car.AddComponent<Manipulator>();
        // The three scrollbars go into the tow GUI first; the second Fill puts the remaining
        // fields under the car, since filled ones are skipped.
        Fill(m, gui, "craneScollbar", "handScrollbar", "ropeScrollbar");
        Fill(m);
        // Chains the crane, hand and rope units so moving one carries the next; each rope hangs
        // from the rope unit with an end point 1 unit below.
        m.handUnit.SetParent(m.craneUnit, false);
        m.ropeUnit.SetParent(m.handUnit, false);
        foreach (Transform rope in new[] { m.leftRope, m.rightRope })
        {
            rope.SetParent(m.ropeUnit, false);
            rope.gameObject.AddComponent<MeshRenderer>();
            rope.gameObject.AddComponent<ConfigurableJoint>();
            Obj("ropeEnd", rope).transform.localPosition = new Vector3(0, -1, 0);
        }
        Rope line = Add<Rope>("Rope", car.transform);
        line.startPosition = m.ropeUnit;
        // The drawn rope runs from the rope unit to the left rope's end.
        line.endPosition = m.leftRope.Find("ropeEnd");
        m.ropeUnit.localScale = new Vector3(1, 2, 1);
        m.sensitivity = 1;
        m.handSensitivity = 0.3f;
        car.AddComponent<TowTruckModification>();
        car.AddComponent<PlayerAnimSounds>();
        // TowGear's fields are created in the tow GUI.
        Fill(car.AddComponent<TowGear>(), gui);
    }

    /// <summary>
    /// A crane: sticks and scrollbars in gui, units chained rotTransform > unit1 > unit2 > unit3 >
    /// the two jaws.
    /// </summary>
    static void Crane<T>(GameObject car, Transform gui) where T : LoggingTruckManipulator
    {
        T m = car.AddComponent<T>();
        m.sensitivity = 1;
        // The stick and the five scrollbars go into the crane GUI; the other fields go under the
        // car.
        Fill(m, gui, "rotateJoystick", "unit1Scroll", "unit2Scroll", "unit3Scroll", "unit4Scroll");
        Fill(m);
        m.unit1.SetParent(m.rotTransform, false);
        m.unit2.SetParent(m.unit1, false);
        m.unit3.SetParent(m.unit2, false);
        m.unit4_top.SetParent(m.unit3, false);
        m.unit4_bottom.SetParent(m.unit3, false);
        // The two jaws start tilted apart, at 30 and -34 degrees about x.
        m.unit4_top.localEulerAngles = new Vector3(30, 0, 0);
        m.unit4_bottom.localEulerAngles = new Vector3(-34, 0, 0);
    }

    static GameObject Thing(string name, Transform parent, Vector3 position, bool trigger)
    {
        GameObject go = Obj(name, parent);
        // position is the world position, set after parenting.
        go.transform.position = position;
        go.AddComponent<BoxCollider>().isTrigger = trigger;
        return go;
    }

    /// <summary>
    /// Mission marks, lose zones, trees, cargo, the cars to evacuate, paths and the smaller UI.
    /// </summary>
    static void World(GameManager gm)
    {
        // The canvas is the parent of moneyText, which is the Canvas that Fill filled for
        // GameManager.
        Transform canvas = gm.moneyText.transform.parent;
        GameObject cp1 = Thing("Checkpoint1", null, new Vector3(100, 0, 50), true);
        GameObject cp2 = Thing("Checkpoint2", null, new Vector3(200, 0, 100), true);
        GameObject finish = Thing("Finish", null, new Vector3(300, 0, 150), true);
        // Checkpoints chain through their private newTarget, from Checkpoint1 to Checkpoint2 to
        // Finish. Only the first starts shown, and the task arrow points at it.
        Set(cp1.AddComponent<Checkpoint>(), "newTarget", cp2.transform);
        Set(cp2.AddComponent<Checkpoint>(), "newTarget", finish.transform);
        cp2.SetActive(false);
        finish.AddComponent<FinishMission>();
        finish.AddComponent<MeshRenderer>();
        finish.AddComponent<PlayerCloseToTarget>();
        gm.taskController.arrow.target = cp1.transform;
        // Trigger zones sit below the ground and at the cliff; the rock is solid.
        Thing("LoseZone", null, new Vector3(0, -20, 0), true).AddComponent<LoseTrigger>();
        Thing("Cliff", null, new Vector3(500, -30, 0), true).AddComponent<GameOver>();
        Thing("Rock", null, new Vector3(30, 0, 30), false);

        // Prefabs: active objects under an inactive holder, cloned active.
        Transform prefabs = Obj("Prefabs", null).transform;
        prefabs.gameObject.SetActive(false);
        GameObject log = Thing("Log", prefabs, Vector3.zero, false);
        log.tag = "Cargo";
        log.AddComponent<Log>();
        GameObject ropeZone = Thing("TreeRopeZone", prefabs, Vector3.zero, true);
        TreesKostil forest = Obj("Forest", null).AddComponent<TreesKostil>();
        // The log template, tagged Cargo, and the tree rope zone are handed to the forest.
        forest.treesContainer = forest.transform;
        forest.log = log;
        forest.treeRopeZone = ropeZone;
        // Four groups 10 apart starting at x 400, each with a Tree tagged Tree and a Branch; the
        // last is named Spare.
        for (int i = 0; i < 4; i++)
        {
            Transform group = Obj(i < 3 ? "TreeGroup" + (i + 1) : "Spare", forest.transform).transform;
            group.position = new Vector3(400 + 10 * i, 0, 0);
            GameObject tree = Thing("Tree", group, group.position, false);
            tree.tag = "Tree";
            tree.AddComponent<MeshRenderer>();
            tree.AddComponent<HighlightTree>();
            Obj("Branch", group);
        }

        GameObject uaz = Thing("UAZ", null, new Vector3(60, 0, 0), false);
        // Both cars to evacuate are kinematic and carry a hook child; the UAZ also carries two log
        // objects.
        uaz.AddComponent<Rigidbody>().isKinematic = true;
        uaz.AddComponent<CarEvacuation>().hookPos = Obj("hook", uaz.transform).transform;
        uaz.AddComponent<LogKostil>().logGameobjects = new[] { Obj("UAZLog1", uaz.transform), Obj("UAZLog2", uaz.transform) };
        GameObject loggingTruck = Thing("LoggingTruck", null, new Vector3(80, 0, 0), false);
        loggingTruck.AddComponent<Rigidbody>().isKinematic = true;
        loggingTruck.AddComponent<CarEvacuation>().hookPos = Obj("hook", loggingTruck.transform).transform;
        loggingTruck.AddComponent<LoggingTruckFlyKostil>();

        KirovetsSpawnLogs kirovets = Obj("Kirovets", null).AddComponent<KirovetsSpawnLogs>();
        kirovets.trailer = Obj("KirovetsTrailer1", kirovets.transform).transform;
        kirovets.trailer2 = Obj("KirovetsTrailer2", kirovets.transform).transform;
        kirovets.loggingTruckLogs = new Transform[3];
        kirovets.loggingTruckLogs2 = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            // Three logs on each Kirovets trailer, in world space: KirovetsLog1 to 3 at (i, 1, 0)
            // and 4 to 6 at (i, 1, 5), each with a Rigidbody.
            kirovets.loggingTruckLogs[i] = Thing("KirovetsLog" + (i + 1), kirovets.trailer, new Vector3(i, 1, 0), false).transform;
            kirovets.loggingTruckLogs2[i] = Thing("KirovetsLog" + (i + 4), kirovets.trailer2, new Vector3(i, 1, 5), false).transform;
            foreach (Transform trailerLog in new[] { kirovets.loggingTruckLogs[i], kirovets.loggingTruckLogs2[i] })
            {
                trailerLog.gameObject.AddComponent<Rigidbody>();
                trailerLog.gameObject.AddComponent<LoggingTruckLog>();
            }
        }

        // One path runs from Town1_TwinLakes to Town2_Uptown, with points at x 0, 100 and 200 at
        // height 7. The separate terrain points are at x 0, 50 and 100, at height 30.
        PathRoot path = Obj("Path1", Obj("PathManager", null).AddComponent<PathManager>().transform).AddComponent<PathRoot>();
        path.locationFrom = PlayerData.Location.Town1_TwinLakes;
        path.locationTo = PlayerData.Location.Town2_Uptown;
        Transform points = Obj("Points", null).AddComponent<PointTerrainer>().transform;
        for (int i = 0; i < 3; i++)
        {
            Obj("PathPoint" + (i + 1), path.transform).transform.position = new Vector3(100 * i, 7, 0);
            Obj("Point" + (i + 1), points).transform.position = new Vector3(50 * i, 30, 20);
        }

        SetObjActiveOnLevel levels = Obj("LevelObjects", null).AddComponent<SetObjActiveOnLevel>();
        // 31 slots per list, of which only indices 0 and 1 of setActiveObj and index 1 of
        // setInactiveObj are filled; the rest stay null.
        levels.setActiveObj = new GameObject[31];
        levels.setInactiveObj = new SetObjActiveOnLevel.InactiveObjects[31];
        GameObject barrier = Obj("Barrier", levels.transform);
        Label(barrier, "ROAD CLOSED");
        for (int i = 0; i < 2; i++)
        {
            levels.setActiveObj[i] = Obj("Level" + i + "Sign", levels.transform);
            // Each level sign is labelled and starts hidden.
            Label(levels.setActiveObj[i], "MISSION LEVEL " + i).gameObject.SetActive(false);
        }
        // The barrier is listed under level 1's objects to make inactive.
        levels.setInactiveObj[1] = new SetObjActiveOnLevel.InactiveObjects { objects = new[] { barrier } };

        Material water = new Material();
        // The water material gets a WaveSpeed vector and a _WaveScale value before WaterBasic is
        // added.
        water.SetVector("WaveSpeed", new Vector4(1, 2, 3, 4));
        water.SetFloat("_WaveScale", 1);
        GameObject sea = Obj("Water", null);
        sea.AddComponent<MeshRenderer>().sharedMaterial = water;
        sea.AddComponent<WaterBasic>();

        // The truck condition UI sits on the canvas; Fill creates its parts, and the fuel bar is
        // set to flash red.
        TruckConditionMaster condition = Obj("TruckCondition", canvas).AddComponent<TruckConditionMaster>();
        Fill(condition);
        Label(condition.refillLabel, "REFILL");
        Label(condition.repairLabel, "REPAIR");
        FlashBar flash = condition.fuelBarImage.gameObject.AddComponent<FlashBar>();
        flash.needFlash = true;
        flash.colorFlash = Color.red;
        InfoPanel info = Add<InfoPanel>("InfoPanel", canvas);
        // The button is added before Fill, so the panel's own object has it.
        info.gameObject.AddComponent<Button>();
        Fill(info);
        Fill(Add<CancelMissionPenalty>("CancelPanel", canvas));
        Slider slider = Add<Slider>("FuelSlider", canvas);
        // The slider starts half full, with a "Fill Area" child.
        slider.value = 0.5f;
        slider.gameObject.AddComponent<SliderKostil>();
        Obj("Fill Area", slider.transform);
        PopupInfo hint = Add<PopupInfo>("PopupInfo", canvas);
        Fill(hint);
        hint.show_time = 2;
        hint.flash_time = 1;
        // The hint uses show_time 2 and flash_time 1, and starts hidden until the hint button
        // shows it with its text.
        hint.gameObject.SetActive(false);
        Wire(Obj("HintButton", canvas), () => hint.Show("USE THE STICKS TO MOVE THE CRANE"));
        CabinaControl cabin = Add<CabinaControl>("Cabin", canvas);
        Label(cabin.gameObject, "CABIN");
        // The cabin is hidden and shown by two buttons on the canvas.
        Wire(Obj("CabinHideButton", canvas), cabin.Hide);
        Wire(Obj("CabinShowButton", canvas), cabin.Show);
        GameObject garage = Obj("GaragePanel", canvas);
        // The garage panel starts hidden and is opened and closed by two buttons; it carries
        // GaragePause.
        garage.SetActive(false);
        Label(garage, "GARAGE");
        garage.AddComponent<GaragePause>();
        Wire(Obj("GarageButton", canvas), () => garage.SetActive(true));
        Wire(Obj("CloseGarageButton", garage.transform), () => garage.SetActive(false));
        URLButton url = Obj("MoreGamesButton", canvas).AddComponent<URLButton>();
        Wire(url.gameObject, url.FreeGamesBtn);
        // The more-games and rate buttons both call the same URLButton.
        Wire(Obj("RateUsButton", canvas), url.RateUs);
    }
}
