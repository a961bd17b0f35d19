/*
 * Builds the scene through a single call to Build, which creates a builder and runs BuildScene.
 * BuildScene adds the managers, the levels and the cars, then the menu camera, then the ten
 * screens, and then fills each screen with its buttons. It wires CameraManager and MainMenuManager
 * last and activates the root after that. Two pieces of state are shared by all the helpers: the
 * named dictionary, which makes every registered name unique and lets Find reach objects made
 * earlier, and the panel field, which holds the screen that Button, Go, Title, Video, Control,
 * Anchor and Content place into. The order of steps matters because later builders look up objects
 * made by earlier ones, such as ShowOffer and TimeShiftMenuPanel, and read the positions of
 * screens that must already exist.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the game's one scene in code, wired as Unity's inspector wires it: every object is made under
/// an inactive root and activated at the end, so Awake and OnEnable see wired fields, as after a scene
/// load. Missing art is a blank placeholder (an empty object, a renderer with a default material).
/// Screens (CameraMenuParametrs) stand 100 units apart; the camera moves to the screen shown, and each
/// screen's buttons sit 12 units in front of it on a 6 x 7 grid, on the UI layer the input manager hits.
/// Every named object is unique and found with Find(name).
/// </summary>
public class SceneBuilder
{
    /// <summary>
    /// Layer numbers assigned to GameObject.layer. The input manager's mask is 1 &lt;&lt; UiLayer =
    /// 32, so it hits only buttons placed on layer 5. Driving controls sit on layer 12, outside
    /// that mask. Each car's ignored-collider group goes on layer 2.
    /// </summary>
    public const int UiLayer = 5, DrivingLayer = 12, IgnoreRaycastLayer = 2;

    /// <summary>
    /// Maps each registered name to its object; Obj is the only writer. Objects made with Part
    /// (wheels, pivots, tyres, kits, shadows, the steering-wheel part) are not in this map, so Find
    /// returns null for their names.
    /// </summary>
    readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
    /// <summary>The named objects, in the order they were made.</summary>
    public readonly List<GameObject> Objects = new List<GameObject>();
    /// <summary>
    /// The inactive parent of every registered object; it is activated only as the last step of
    /// BuildScene.
    /// </summary>
    public GameObject Root;
    public Camera Camera;
    /// <summary>
    /// The ten screens, assigned in BuildScene by Menu with ids 0 to 9 in the order they are
    /// declared here.
    /// </summary>
    public CameraMenuParametrs MainMenu, Garage, Store, PlayMenu, Gameplay, Tutorial, Summary, TimeShift, UnlockSeason, Loading;

    /// <summary>
    /// The panel that screen-building helpers place into, set by On and, for the sale window, by
    /// BuildNotifications. It is null until the first On call, and Button dereferences it, so no
    /// button can be made before a screen is selected.
    /// </summary>
    GameObject panel;

    public GameObject Find(string name)
    {
        GameObject go;
        // Unknown names give null rather than an exception.
        return named.TryGetValue(name, out go) ? go : null;
    }

    public T Find<T>(string name) where T : Component
    {
        GameObject go = Find(name);
        // Null when the name is unknown or the object lacks a T component.
        return go != null ? go.GetComponent<T>() : null;
    }

    /// <summary>Builds and activates the scene. configUrl replaces ResourcesManager's url when given.</summary>
    public static SceneBuilder Build(string configUrl = null)
    {
        SceneBuilder b = new SceneBuilder();
        b.BuildScene(configUrl);
        return b;
    }

    void BuildScene(string configUrl)
    {
        Root = new GameObject("Scene");
        Root.SetActive(false);

        // Remote config first: the other objects read its values as they wake.
        ResourcesManager resources = Add<ResourcesManager>("ResourcesManager", Root);
        resources.showDebug = true;
        // A null or empty configUrl leaves the component's own url unchanged.
        if (!string.IsNullOrEmpty(configUrl)) resources.url = configUrl;

        GameObject dispatcher = Obj("EventDispatcher", Root);
        dispatcher.AddComponent<EventDispatcherMainMenu>();
        dispatcher.AddComponent<EventDispatcherGameplayHelp>();

        Add<ShopController>("ShopController", Root).showDebug = true;
        // Find returns the object that Add just registered, so the shop helper sits on the same
        // object as ShopController.
        Find("ShopController").AddComponent<ShopInappHelper>();
        // The AudioSource is added to the SoundManager object itself and becomes its checkpoint
        // source.
        Add<SoundManager>("SoundManager", Root).Checkpoint_source = Find("SoundManager").AddComponent<AudioSource>();
        Add<TimeControler>("TimeControler", Root);
        Add<GameManager>("GameManager", Root);
        Add<GameplayManager>("GameplayManager", Root);
        Add<GameplayScore>("GameplayScore", Root);
        Add<Timer>("Timer", Root);
        Add<LeaderBoards>("LeaderBoards", Root);
        Add<DriftBurnerManager>("DriftBurnerManager", Root);
        EasterManager easter = Add<EasterManager>("EasterManager", Root);
        // The gameplay pumpkin sits at the root origin. The menu pumpkin is assigned later in
        // BuildMainMenu, which is why that method receives this EasterManager.
        easter.pumpkinInGameplay = Shape("PumpkinInGameplay", Root, Vector3.zero);

        GameObject ads = Obj("Ads", Root);
        ads.AddComponent<PluginsConfiguration>();
        ads.AddComponent<AdMobController>();
        ads.AddComponent<SupersonicController>();
        ads.AddComponent<UpsightController>().showDebug = true;
        ads.AddComponent<VideoAdsController>().showDebug = true;
        ads.AddComponent<TapJoyController>().showDebug = true;
        ads.AddComponent<TapstreamController>();
        ads.AddComponent<FacebookController>();

        BoxCollider ground = Add<BoxCollider>("Ground", Root);
        // A 4000 x 1 x 4000 box centred half a unit down, so its top face lies at y = 0 and it
        // reaches 2000 units each way from the origin on x and z.
        ground.center = new Vector3(0, -0.5f, 0);
        ground.size = new Vector3(4000, 1, 4000);
        Add<Skidmarks>("Skidmarks", Root);
        // SkidSmoke is a child of Skidmarks, and the next lines add the ParticleAnimator to this
        // same object.
        Add<ParticleEmitter>("SkidSmoke", Find("Skidmarks"));
        TiresManager tires = Add<TiresManager>("TiresManager", Root);
        tires.particles = Find("SkidSmoke").AddComponent<ParticleAnimator>();
        // Colours are RGBA; for example, the normal smoke is light grey at alpha 0.6 and the
        // second smoke is darker at alpha 0.3.
        tires.normalSmokeColor = new Color(0.9f, 0.9f, 0.9f, 0.6f);
        tires.secondNormalSmokeColor = new Color(0.6f, 0.6f, 0.6f, 0.3f);
        tires.flameSmokeColor = new Color(1, 0.4f, 0, 0.6f);
        Add<TransformZero>("OriginMarker", Root);

        BuildLevels();

        // The cars start (CarsContainer.Start picks the current one) before the menu loads.
        CarsContainer cars = Add<CarsContainer>("Cars", Root);
        // Parallel arrays: index i becomes the car's id and its price. The Compact costs 0, so
        // Item marks it as the default, owned car.
        string[] carNames = { "Compact", "Coupe", "Muscle", "Truck" };
        int[] carPrices = { 0, 5000, 15000, 60000 };
        for (int i = 0; i < carNames.Length; i++)
            cars.cars.Add(MakeCar(i, carNames[i], carPrices[i], cars.gameObject));

        GameObject cameraObject = Obj("MenuCamera", Root);
        cameraObject.tag = "MainCamera";
        Camera = cameraObject.AddComponent<Camera>();
        TalvemexInputManager input = cameraObject.AddComponent<TalvemexInputManager>();
        // Only the menu camera is given to the input manager for its hit tests.
        input.cameras = new[] { Camera };
        input.layermask = 1 << UiLayer;
        cameraObject.AddComponent<FixAspectRatio>().change_on_time_sift = true;
        cameraObject.AddComponent<ExampleClass>().mat = new Material();
        // The values the player always sees, held in front of the camera.
        EventMainMenuId[] values = { EventMainMenuId.CASH, EventMainMenuId.SCORE, EventMainMenuId.TIMESHIFT };
        for (int i = 0; i < values.Length; i++)
            Text(values[i] + "Text", cameraObject, new Vector3(-6 + 6 * i, 4.5f, 12), "").gameObject.AddComponent<ValueText>().id = values[i];

        // Screens must exist before BuildRims, which reads Garage's position, and before the
        // builders that call On. Each one is placed at x = 100 * id, so Loading (id 9) sits at x =
        // 900.
        MainMenu = Menu("MainMenu", 0);
        Garage = Menu("Garage", 1);
        Store = Menu("Store", 2);
        PlayMenu = Menu("PlayMenu", 3);
        // Only Gameplay and Tutorial are flagged as gameplay cameras.
        Gameplay = Menu("Gameplay", 4, true);
        Tutorial = Menu("Tutorial", 5, true);
        Summary = Menu("Summary", 6);
        TimeShift = Menu("TimeShiftMenu", 7);
        UnlockSeason = Menu("UnlockSeason", 8);
        Loading = Menu("Loading", 9);
        // BuildNotifications must run after BuildMainMenu, because it looks up the ShowOffer
        // button by name. It also leaves panel pointing at the time-shift info's sibling window,
        // so no screen helper should follow it.
        BuildRims();
        BuildMainMenu(easter);
        BuildGarage();
        BuildStore();
        BuildDriving();
        BuildOtherScreens();
        BuildNotifications();

        CameraManager cameras = Add<CameraManager>("CameraManager", Root);
        // The list holds the screens in id order, 0 to 9.
        cameras.cameras = new List<CameraMenuParametrs> { MainMenu, Garage, Store, PlayMenu, Gameplay, Tutorial, Summary, TimeShift, UnlockSeason, Loading };
        cameras.loadingCamera = Loading;
        cameras.main_menu_home = MainMenu;
        cameras.summaryCamera = Summary;
        cameras.tutorialCamera = Tutorial;
        cameras.gameplayCamera = Gameplay;

        // Last, so its Start (which shows the main menu) runs after the cars' Start.
        MainMenuManager menus = Add<MainMenuManager>("MainMenuManager", Root);
        menus.MainMenu = MainMenu;
        menus.StartMenu = PlayMenu;
        menus.Garage = Garage;
        menus.Store = Store;
        // QuitMenu is given the menu camera rather than a screen.
        menus.QuitMenu = Camera;
        // An empty object at the root origin.
        menus.StartPoint = Obj("MenuStartPoint", Root);

        Root.SetActive(true);
    }

    void BuildLevels()
    {
        LevelsManager levels = Add<LevelsManager>("LevelsManager", Root);
        string[] seasonNames = { "City", "Hills", "Docks", "Desert" };
        for (int s = 0; s < seasonNames.Length; s++)
        {
            // Season objects are children of LevelsManager. Their index s is both the id and the
            // position in levels.seasons.
            Season season = Add<Season>("Season" + seasonNames[s], levels.gameObject);
            season.id = s;
            season.season_name = seasonNames[s];
            // Only the first season, City, is flagged as the tutorial season.
            season.tutorial = s == 0;
            season.enviro = Add<Enviro>(seasonNames[s] + "Enviro", season.gameObject).gameObject;
            // Each season gets one easter anchor at x = 1000 * s + 10; for example, Docks (s = 2)
            // is at (2010, 0, 30).
            season.EasterEggAnchor0 = new[] { Obj(seasonNames[s] + "EasterAnchor", season.gameObject, new Vector3(1000 * s + 10, 0, 30)).transform };
            levels.seasons.Add(season);
        }
        // The first season's first level (lowest id) is the one played until another is chosen.
        Level parking = MakeLevel("LevelParking", 1, LevelType.DriftParking, Find("SeasonCity"), new Vector3(400, 0, 0));
        // The trigger's local position is relative to the parking level's object, which sits at
        // its season's origin. Its box is 4 wide, 2 high and 6 long.
        BoxCollider spot = Add<BoxCollider>("ParkingSpot", parking.gameObject, new Vector3(400, 1, 20));
        spot.isTrigger = true;
        spot.size = new Vector3(4, 2, 6);
        spot.gameObject.AddComponent<parkingSpootTriger>();
        Level drift = MakeLevel("LevelDrift", 2, LevelType.DriftBurner, Find("SeasonCity"), new Vector3(200, 0, 0));
        // The attractor is placed 60 units further along z than the drift level's start at (200,
        // 0, 0).
        Add<DummyAttractorMove>("DriftAttractor", drift.gameObject, new Vector3(200, 0, 60));
        // Ids continue at 3, 4 and 5, one level per remaining season, each starting 1000 or more
        // units apart on x.
        MakeLevel("LevelHills", 3, LevelType.DriftBurner, Find("SeasonHills"), new Vector3(1000, 0, 0));
        MakeLevel("LevelDocks", 4, LevelType.DriftParking, Find("SeasonDocks"), new Vector3(2000, 0, 0));
        MakeLevel("LevelDesert", 5, LevelType.Track, Find("SeasonDesert"), new Vector3(3000, 0, 0));

        // The tutorial level: three dummies 20 m apart straight ahead of its start.
        levels.tutorial = MakeLevel("LevelTutorial", 100, LevelType.Tutorial, levels.gameObject, Vector3.zero);
        DummiesForSpoots dummies = Add<DummiesForSpoots>("TutorialDummies", levels.tutorial.gameObject);
        // The unsorted list is left empty; the dummies are placed into the sorted list already in
        // distance order, at z = 20, 40 and 60.
        dummies.sort = true;
        dummies.unsortedListOfDummies = new List<SceneDummy>();
        dummies.sortedListOfDummies = new List<SceneDummy>();
        for (int i = 1; i <= 3; i++)
            dummies.sortedListOfDummies.Add(Add<SceneDummy>("TutorialDummy" + i, dummies.gameObject, new Vector3(0, 0, 20 * i)));
        levels.tutorial.dummies = dummies;

        TutorialManager tutorial = Add<TutorialManager>("TutorialManager", Root);
        // Both lists start empty and are filled by TutorialManager itself.
        tutorial.spoots = new List<Spoot>();
        tutorial.spootArrowsOnHud = new List<SpootArrowOnHud>();
        // The spoot prefab: an asset outside the scene, copied for each dummy.
        GameObject prefab = Engine.MakeAsset(new GameObject("Spoot"));
        // The sign and flag are made with new GameObject rather than Obj, so they are neither
        // registered nor parented under Root; they belong only to the prefab.
        GameObject sign = new GameObject("SpootSign");
        sign.transform.parent = prefab.transform;
        sign.AddComponent<MeshRenderer>();
        sign.AddComponent<MeshSpoot>();
        GameObject flag = new GameObject("SpootFlag");
        flag.transform.parent = prefab.transform;
        flag.AddComponent<MeshRenderer>();
        // The Spoot component goes on the prefab's own root, and its sign and flag fields point at
        // that root's two children.
        tutorial.spootPrefab = prefab.AddComponent<Spoot>();
        tutorial.spootPrefab.sign = sign;
        tutorial.spootPrefab.choragiew = flag;
    }

    /// <summary>
    /// Creates a Level at its parent's origin with a registered start child named name + "Start" at
    /// the given local offset. Because the name goes through Obj, reusing a level name throws.
    /// </summary>
    Level MakeLevel(string name, int id, LevelType type, GameObject parent, Vector3 start)
    {
        Level level = Add<Level>(name, parent);
        level.id = id;
        level.type = type;
        level.startPoint = Obj(name + "Start", level.gameObject, start).transform;
        return level;
    }

    /// <summary>
    /// A car as its prefab holds it: body, four wheels with colliders, pivots and rim meshes, shadow,
    /// three paints (the free one is the default) and two upgrades. The Car item is made as Unity
    /// deserialises it, through its private constructor.
    /// </summary>
    Car MakeCar(int id, string name, int price, GameObject parent)
    {
        // The car object is a child of the Cars container, and its name prefixes every part made
        // below.
        GameObject go = Obj(name, parent);
        CarParametrs parametrs = go.AddComponent<CarParametrs>();
        go.AddComponent<Rigidbody>();
        BoxCollider box = go.AddComponent<BoxCollider>();
        // The body box is centred 0.7 up with height 1.2, so it spans y = 0.1 to 1.3, 1.8 wide and
        // 4 long.
        box.center = new Vector3(0, 0.7f, 0);
        box.size = new Vector3(1.8f, 1.2f, 4);
        CarControl control = go.AddComponent<CarControl>();
        CarVisuals visuals = go.AddComponent<CarVisuals>();
        go.AddComponent<CarSound>();
        visuals.gfxCarBody = Shape(name + "Body", go, new Vector3(0, 0.7f, 0));
        // The steering wheel is made with Part, so it stays out of the named map; only the body is
        // findable.
        visuals.SteeringWheel = Part(name + "SteeringWheel", visuals.gfxCarBody, new Vector3(-0.4f, 0.3f, 0.5f)).transform;

        string[] corners = { "FL", "FR", "RL", "RR" };
        CarWheel[] wheels = new CarWheel[4];
        Transform[] pivots = new Transform[4], meshes = new Transform[4];
        for (int w = 0; w < 4; w++)
        {
            // An even w is the left side and w < 2 is the front, matching the corners order. So w
            // = 0 (FL) is at (-0.8, 0.35, 1.3) and w = 3 (RR) is at (0.8, 0.35, -1.3).
            Vector3 at = new Vector3(w % 2 == 0 ? -0.8f : 0.8f, 0.35f, w < 2 ? 1.3f : -1.3f);
            GameObject wheel = Part(name + "Wheel" + corners[w], go, at);
            wheel.AddComponent<WheelCollider>().radius = 0.35f;
            wheels[w] = wheel.AddComponent<CarWheel>();
            pivots[w] = Part(name + "Pivot" + corners[w], go, at).transform;
            // Each tyre mesh is a child of its pivot at zero offset, so moving or turning the
            // pivot carries the mesh with it.
            meshes[w] = Part(name + "Tyre" + corners[w], pivots[w].gameObject, Vector3.zero).transform;
            meshes[w].gameObject.AddComponent<MeshRenderer>();
        }
        // Array index order FL, FR, RL, RR is what assigns each wheel, pivot and mesh to its
        // field.
        control.WheelFL = wheels[0]; control.WheelFR = wheels[1]; control.WheelRL = wheels[2]; control.WheelRR = wheels[3];
        visuals.PivotFL = pivots[0]; visuals.PivotFR = pivots[1]; visuals.PivotRL = pivots[2]; visuals.PivotRR = pivots[3];
        visuals.MeshFL = meshes[0]; visuals.MeshFR = meshes[1]; visuals.MeshRL = meshes[2]; visuals.MeshRR = meshes[3];
        visuals.CollidersGroupIgonr = Part(name + "Ignored", go, Vector3.zero);
        visuals.CollidersGroupIgonr.layer = IgnoreRaycastLayer;
        visuals.CollidersGroupParking = Part(name + "ParkingColliders", go, Vector3.zero);
        // Both fields share one empty array instance.
        visuals.ignoredColliders = visuals.parkingColliders = new Collider[0];
        // The shadow is parented to the Cars container rather than to the car, so it does not
        // follow the car's transform.
        GameObject shadow = Part(name + "Shadow", parent, Vector3.zero);
        shadow.AddComponent<MeshRenderer>();
        visuals.meshShadow = shadow.AddComponent<MeshShadow>();

        ChangeCarpaint paints = go.AddComponent<ChangeCarpaint>();
        // Find reaches the body made by Shape above, and its renderer is the MeshRenderer that
        // Shape added.
        paints.body = Find(name + "Body").renderer;
        string[] paintNames = { "Red", "Blue", "Black" };
        // Red costs 0 and becomes each car's default paint; Blue costs 100 and Black 1000. Paint
        // ids run 0 to 2 within each car.
        int[] paintPrices = { 0, 100, 1000 };
        for (int p = 0; p < paintNames.Length; p++)
        {
            CarPaint paint = Item<CarPaint>(p, paintPrices[p]);
            paint.material = new Material { name = paintNames[p] };
            paint.car = parametrs;
            paints.paints.Add(paint);
        }

        CarUpgrades upgrades = go.AddComponent<CarUpgrades>();
        GameObject kit = Part(name + "Kit", go, Vector3.zero);
        string[] kitNames = { "StockBumper", "Spoiler" };
        for (int u = 0; u < kitNames.Length; u++)
        {
            // The stock bumper (u = 0) is free and default at height 0; the spoiler (u = 1) costs
            // 2000 with height 0.05.
            CarUpgrade upgrade = Item<CarUpgrade>(u, u == 0 ? 0 : 2000);
            upgrade.meshes = new[] { Shape(name + kitNames[u], kit, new Vector3(0, 1, -2)) };
            upgrade.height = 0.05f * u;
            upgrade.car = parametrs;
            upgrades.upgrades.Add(upgrade);
        }

        // The car's id is its index in carNames, so Compact is 0 and Truck is 3.
        Car car = Item<Car>(id, price);
        car.car = parametrs;
        // Only the Truck is marked big.
        car.isBig = name == "Truck";
        // The chosen car is one choice for the game, not one per car.
        car.setOnCar = false;
        return car;
    }

    /// <summary>Rims and rim colours shown in front of the garage camera.</summary>
    void BuildRims()
    {
        // The rims sit relative to the garage screen: Garage (id 1) is at (100, 100, -1000), so
        // the rims land at (105, 98, -986), because Root is at the origin.
        RimsContainer rims = Add<RimsContainer>("Rims", Root, Garage.transform.position + new Vector3(5, -2, 14));
        string[][] rimNames = { new[] { "Rim16Sport", "Rim16Classic" }, new[] { "Rim18Sport", "Rim18Star" } };
        for (int g = 0; g < rimNames.Length; g++)
        {
            // Sizes are free: the size buttons leave the buy button as it is, so a size is never bought.
            RimsGroup group = Item<RimsGroup>(g, 0);
            for (int r = 0; r < rimNames[g].Length; r++)
            {
                // In each group the first rim is free. The second costs 500 * (g + 1), so
                // Rim16Classic costs 500 and Rim18Star costs 1000.
                Rim rim = Item<Rim>(r, r == 0 ? 0 : 500 * (g + 1));
                // All rim shapes share the Rims object's origin.
                rim.rim = Shape(rimNames[g][r], rims.gameObject, Vector3.zero);
                group.objects_in_group.Add(rim);
            }
            rims.groups.Add(group);
        }
        RimsColorContainer colors = Add<RimsColorContainer>("RimColors", Root);
        string[] colorNames = { "Silver", "Gold", "Graphite" };
        // Silver is free and default; Gold costs 800 and Graphite 300.
        int[] colorPrices = { 0, 800, 300 };
        for (int c = 0; c < colorNames.Length; c++)
        {
            RimMaterial color = Item<RimMaterial>(c, colorPrices[c]);
            color.material = new Material { name = colorNames[c] };
            colors.materials.Add(color);
        }
    }

    void BuildMainMenu(EasterManager easter)
    {
        On(MainMenu);
        Title("MainTitle", "MAIN MENU");
        // Column 0, rows 1 to 5, stack down the panel's left side; for example, Grid(0, 1) is (-8,
        // 3, 0) in panel space.
        Go("Play", 0, 1, "PLAY", PlayMenu);
        Go("GarageButton", 0, 2, "GARAGE", Garage);
        Go("StoreButton", 0, 3, "STORE", Store);
        Go("TimeShiftButton", 0, 4, "TIME SHIFT", TimeShift);
        Go("SeasonsButton", 0, 5, "SEASONS", UnlockSeason);

        // A null label means this button has no TextMesh of its own; its countdown text is a
        // separate child object.
        ShowOffer offer = Button<ShowOffer>("ShowOffer", panel, 1, 1, null);
        offer.gameObject.AddComponent<TimeCounter>();
        Text("OfferCountdown", offer.gameObject, Vector3.zero, "");
        Social("ShareApp", 1, 2, SocialButton.SocialButtonType.ShareApp, "SHARE");
        Social("LikePage", 1, 3, SocialButton.SocialButtonType.LikePage, "LIKE");

        // The drop-down uses the top row's last column.
        DropDownList options = Button<DropDownList>("Options", panel, 5, 0, "OPTIONS");
        options.gameObject.AddComponent<ObjectWithSpacing>().down = 1.5f;
        options.up_anchor = Obj("OptionsTop", options.gameObject);
        options.cursor = Shape("OptionsCursor", options.gameObject, Vector3.zero);
        // The sound and log-in buttons are children of the drop-down, but Button still positions
        // them on the current panel's grid, at column 5, rows 1 and 2.
        SoundEffectsOnOff sound = Button<SoundEffectsOnOff>("SoundFx", options.gameObject, 5, 1, "SOUND FX");
        SocialButton login = Social("LogIn", 5, 2, SocialButton.SocialButtonType.LogIn, "LOG IN", options.gameObject);
        // The drop-down receives the spacing components of its two items, each set to 1.5 units,
        // which is one grid row.
        options.toShow = new[] { Spaced(sound.gameObject), Spaced(login.gameObject) };

        // The empty label still gives the object a TextMesh, because only a null label skips it.
        TextSwaper tips = Button<TextSwaper>("Tips", panel, 2, 6, "");
        tips.swapStrings = new[] { "TAP FOR TIPS", "TILT TO STEER", "SLOW MOTION REFILLS OVER TIME" };
        tips.gameObject.AddComponent<TextSwap>();

        SlideShow showroom = Add<SlideShow>("Showroom", panel, new Vector3(3, -1, 1));
        showroom.SlideShowObjects = new[] { Shape("ShowroomSlide1", showroom.gameObject, Vector3.zero), Shape("ShowroomSlide2", showroom.gameObject, Vector3.zero) };
        Shape("Balloon", panel, new Vector3(6, 4, 2)).AddComponent<FloatingInAir>();
        Shape("MenuStripe", panel, new Vector3(0, -5.2f, 1)).AddComponent<EnableEffect>().moveScale = 3;
        TransformOnEnable logo = Shape("MenuLogo", panel, new Vector3(-6, 5.2f, 1)).AddComponent<TransformOnEnable>();
        logo.zeroOnAwake = false;
        logo.offset = new Vector3(0, 1, 0);
        Shape("MenuGlow", panel, new Vector3(0, 0, 3)).AddComponent<RendererExtraPriority>().extra_queeue = 1;
        GameObject badge = Shape("MenuBadge", panel, new Vector3(-4, -5, 1));
        badge.AddComponent<MeshFilter>();
        badge.AddComponent<button_mesh_swapper>();
        Sinus music = Add<Sinus>("MenuMusic", panel);
        music.gameObject.AddComponent<AudioSource>();
        // The gain array holds one value and the frequency array holds two.
        music.gain = new[] { 1f };
        music.f = new[] { 2f, 3f };
        ShowIfInterestitialWasWatched adThanks = Add<ShowIfInterestitialWasWatched>("AdThanks", panel, new Vector3(3, -3, 0));
        // The thanks text is the object that ShowIfInterestitialWasWatched toggles.
        adThanks.objToShow = Text("AdThanksText", adThanks.gameObject, Vector3.zero, "NO ADS? SEE THE STORE").gameObject;
        easter.pumpkinInMenu = Shape("PumpkinInMenu", panel, new Vector3(-3, -4, 2));
    }

    void BuildGarage()
    {
        On(Garage);
        Title("GarageTitle", "GARAGE");
        // With no target screen and back set, the button returns to the previous screen, and it
        // also resets car customisation.
        Go("GarageBack", 0, 0, "BACK", null, true).resetCarCustomize = true;
        // Both car arrows share row 6, one at each edge: column 0 steps back and column 5 steps
        // forward.
        Button<SelectCar>("CarPrev", panel, 0, 6, "<").next = false;
        Button<SelectCar>("CarNext", panel, 5, 6, ">").next = true;

        // One buy button, inactive at first, is shared by every tab and every selector. Tabs hide
        // it, while the selectors are handed it as their buy listener.
        BuyListener buy = Button<BuyListener>("BuyItem", panel, 5, 5, "");
        buy.gameObject.SetActive(false);
        Tab("TabCar", 1, ItemType.CAR, buy, "BuyCarPrev", "BuyCarNext");
        Tab("TabPaint", 2, ItemType.CARPAINT, buy, "PaintPrev", "PaintNext");
        // Rim sizes get their own selectors in the rims tab's group at rows 4 and 5, so they
        // appear only with that tab.
        GameObject rims = Tab("TabRims", 3, ItemType.RIMS, buy, "RimPrev", "RimNext");
        Visual("RimSizePrev", rims, 3, 4, ItemType.RIM_SIZE, SelectType.PREVIOUS, buy);
        Visual("RimSizeNext", rims, 3, 5, ItemType.RIM_SIZE, SelectType.NEXT, buy);
        Tab("TabRimColor", 4, ItemType.RIM_MATERIAL, buy, "RimColorPrev", "RimColorNext");
        Tab("TabUpgrade", 5, ItemType.CAR_UPGRADE, buy, "UpgradePrev", "UpgradeNext");

        // The turntable sits just below the garage's car spot at (0, -3, 16).
        Add<RotateAroundPivot>("Turntable", Garage.gameObject, new Vector3(0, -3.5f, 16));
        // The sticker is given the turntable as its parent target.
        Shape("Sticker", panel, new Vector3(-8, -5, 1)).AddComponent<ParrentTo>()._parent = Find("Turntable");
    }

    /// <summary>A tab (row 1) that shows its own previous/next pair (rows 2 and 3 of its column).</summary>
    GameObject Tab(string name, int col, ItemType type, BuyListener buy, string prev, string next)
    {
        // The label drops the "Tab" prefix and is upper-cased, so "TabRimColor" becomes
        // "RIMCOLOR". Passing a name shorter than three characters throws.
        SelectVisual tab = Button<SelectVisual>(name, panel, col, 1, name.Substring(3).ToUpper());
        tab.selectType = SelectType.SET_CURRENT_SELECTOR;
        tab.type = type;
        tab.changeCameraTransform = new ChangeCameraTransformTo();
        tab.toHideAlways = new[] { buy.gameObject };
        // The item group is named name + "Items" (for example "TabCarItems") and is the only
        // object the tab shows.
        GameObject group = Obj(name + "Items", panel);
        tab.toShow = new[] { group };
        Visual(prev, group, col, 2, type, SelectType.PREVIOUS, buy);
        Visual(next, group, col, 3, type, SelectType.NEXT, buy);
        return group;
    }

    void Visual(string name, GameObject group, int col, int row, ItemType type, SelectType select, BuyListener buy)
    {
        // The arrow label follows the direction: NEXT gets ">" and anything else gets "<".
        SelectVisual visual = Button<SelectVisual>(name, group, col, row, select == SelectType.NEXT ? ">" : "<");
        visual.type = type;
        visual.selectType = select;
        visual.buyListener = buy;
        visual.changeCameraTransform = new ChangeCameraTransformTo();
        // Both fields share one empty array, so these selectors show and hide nothing themselves.
        visual.toShow = visual.toHideAlways = new GameObject[0];
    }

    void BuildStore()
    {
        On(Store);
        Title("StoreTitle", "STORE");
        Go("StoreBack", 0, 0, "BACK", null, true);
        int i = 0;
        foreach (ShopController.ShopProductsEnum product in Enum.GetValues(typeof(ShopController.ShopProductsEnum)))
        {
            // There is one button per enum value, three per row: value i goes to column i % 3, row
            // 1 + i / 3, so i = 4 lands at column 1, row 2. The name is "Shop" plus the value's
            // name with its first letter upper-cased.
            ShopButton shop = Button<ShopButton>("Shop" + char.ToUpper(product.ToString()[0]) + product.ToString().Substring(1), panel, i % 3, 1 + i / 3, "");
            shop.product = product;
            // The empty label passed above is not null, so Button has already added the TextMesh
            // that this line picks up.
            shop.price_textMesh = shop.GetComponent<TextMesh>();
            i++;
        }
        // Column 3 is never used by the product buttons, because i % 3 stays between 0 and 2.
        Pack pack = Button<Pack>("PackCash", panel, 3, 1, null);
        pack.price = 199;
        pack._val1 = 1000;
        pack.priceBig = Text("PackPriceBig", pack.gameObject, new Vector3(-0.5f, 0, 0), "");
        pack.priceSmall = Text("PackPriceSmall", pack.gameObject, new Vector3(0.2f, 0, 0), "");
        pack.currency = Text("PackCurrency", pack.gameObject, new Vector3(0.8f, 0, 0), "$");
        pack._text_val1 = Text("PackAmount", pack.gameObject, new Vector3(0, -0.4f, 0), "");
        Video("VideoCash", WatchVideo.VideoEarnType.CASH, 0, 4, "CASH FOR A VIDEO");

        ShowBonus bonus = Add<ShowBonus>("BonusInfo", panel, new Vector3(0, -5, 0));
        bonus.objects_to_show_on_bonus = new[] { Text("BonusBadge", bonus.gameObject, Vector3.zero, "BONUS CASH ON BIG PACKS").gameObject };
        bonus.objects_to_hide_on_bonus = new[] { Text("NoBonusNote", bonus.gameObject, Vector3.zero, "").gameObject };
        Shape("AndroidBadge", panel, new Vector3(7, -5, 0)).AddComponent<ShowOnSpecifiedPlatform>().type = ShowOnSpecifiedPlatform.PlatformType.ANDROID;
        Shape("IosBadge", panel, new Vector3(8, -5, 0)).AddComponent<ShowOnSpecifiedPlatform>().type = ShowOnSpecifiedPlatform.PlatformType.IOS;
        GameObject badge = Shape("StoreBadge", panel, new Vector3(-8, -5, 0));
        badge.AddComponent<MeshFilter>();
        badge.AddComponent<button_mesh_swaper_static>().id = 1;
    }

    void BuildDriving()
    {
        On(PlayMenu);
        Title("PlayTitle", "PLAY");
        Go("PlayBack", 0, 0, "BACK", null, true);
        // The three start choices share row 2 in columns 1 to 3.
        Button<GameplayButton>("PlayTutorial", panel, 1, 2, "TUTORIAL").type = GameplayButtonType.PLAY_AND_TUTORIAL;
        Button<GameplayButton>("DontShowTutorial", panel, 2, 2, "SKIP TUTORIAL").type = GameplayButtonType.DONTSHOW;
        Button<GameplayButton>("PlayLevel", panel, 3, 2, "DRIVE").type = GameplayButtonType.PLAY;

        // The driving controls, hit by TouchSteering on their own layer; both driving screens anchor them.
        On(Gameplay);
        GameObject controls = Obj("DrivingControls", panel);
        // Each Control gets a collider on the driving layer and a tag; the gas pedal is at column
        // 5, row 5, or (8, -3, 0) on the panel.
        GameObject gas = Control("GasPedal", controls, 5, 5, "gasPedal");
        GameObject rdb = Obj("Rdb", controls);
        // All three gear controls share cell (0, 5) and the tag "rdb"; GuiManager receives each
        // one separately below.
        GameObject reverse = Control("RdbReverse", rdb, 0, 5, "rdb"), brake = Control("RdbBrake", rdb, 0, 5, "rdb"), drive = Control("RdbDrive", rdb, 0, 5, "rdb");
        Control("HandBrake", controls, 1, 5, "handBreak");
        GameObject accelMode = Obj("AccelMode", controls);
        GameObject buttonMode = Obj("ButtonMode", controls);
        // The arrow and turn buttons use row 6 in the button-mode group, the same cells the accel
        // prints use in the accel-mode group. Each mode shows only its own group.
        GameObject arrows = Control("ArrowControls", buttonMode, 2, 6, "arrowControls");
        Control("TurnLeft", buttonMode, 0, 6, "turnLeft");
        Control("TurnRight", buttonMode, 1, 6, "turnRight");

        // Steering hangs from Root rather than the panel, so hiding the screen does not deactivate
        // it.
        GameObject steeringObject = Obj("Steering", Root);
        TouchSteering steering = steeringObject.AddComponent<TouchSteering>();
        steering.parentCamera = Camera;
        // The gas colours run green at 0, yellow at 50 and red at 100.
        steering.gas0 = new Color(0, 1, 0);
        steering.gas50 = new Color(1, 1, 0);
        steering.gas100 = new Color(1, 0, 0);
        steering.AccelPrintColor = Color.white;
        steering.gasPedal = gas.transform;
        // The gas pedal's range runs 0.6 below to 0.6 above its centre, and the arrow control's
        // range is 1.4 to each side.
        steering.gasMin = Obj("GasMin", gas, new Vector3(0, -0.6f, 0)).transform;
        steering.gasMax = Obj("GasMax", gas, new Vector3(0, 0.6f, 0)).transform;
        steering.arrowControls = arrows.transform;
        steering.arrowMin = Obj("ArrowMin", arrows, new Vector3(-1.4f, 0, 0)).transform;
        steering.arrowMax = Obj("ArrowMax", arrows, new Vector3(1.4f, 0, 0)).transform;
        steering.turnLeftButton = Find("TurnLeft").transform;
        steering.turnRightButton = Find("TurnRight").transform;
        // This registered name differs from each car's prefixed steering wheel, which was made
        // with Part, so Obj does not throw.
        steering.steeringWheel = Obj("SteeringWheel", controls).transform;
        // The controls object sits at the panel's origin, so Grid works as a local offset here;
        // the print lands one row above the gas pedal.
        steering.gasPedal_fingerPrint = Shape("GasFingerPrint", controls, Grid(5, 4)).AddComponent<FingerPrint>();
        steering.leftAccelPrint = Shape("AccelPrintLeft", accelMode, Grid(0, 6)).renderer;
        steering.rightAccelPrint = Shape("AccelPrintRight", accelMode, Grid(1, 6)).renderer;
        steering.Objects_for_Acceleration_Mode = new[] { accelMode };
        steering.Objects_for_Button_Mode = new[] { buttonMode };
        // The extra-time button lives inside the controls object, so it moves and is anchored with
        // them.
        steering.extraTimeButton = Button<ExtraTimeButton>("ExtraTime", controls, 4, 1, "EXTRA TIME");
        GuiManager gui = steeringObject.AddComponent<GuiManager>();
        gui.reverseButtons = reverse;
        gui.brakeButtons = brake;
        gui.driveButtons = drive;
        steeringObject.AddComponent<CarMain>();
        steeringObject.AddComponent<AccleSteering>();

        Button<GameplayButton>("Pause", panel, 5, 0, "PAUSE").type = GameplayButtonType.PAUSE;
        Button<GameplayButton>("Exit", panel, 4, 0, "EXIT").type = GameplayButtonType.EXIT;
        // The slow-motion button calls the static TimeControler.TimeShiftOnOff when touched.
        Button<ButtonWithDelegate>("TimeShift", panel, 3, 0, "SLOW MOTION").OnTouchAction = TimeControler.TimeShiftOnOff;
        Add<DriftOutput>("DriftMeter", panel);
        // The drift indicator, bar and spin bar take the top rows of columns 2 and 3, around the
        // row-0 buttons.
        DriftIndicator indicator = Add<DriftIndicator>("DriftIndicator", panel, Grid(2, 0));
        indicator.indicator = Obj("DriftNeedle", indicator.gameObject).transform;
        indicator.pointColor = new Color(1, 0.5f, 0);
        indicator.pointSign = Shape("DriftSign", indicator.gameObject, Vector3.zero).renderer;
        GameObject bar = Shape("DriftBar", panel, Grid(2, 1));
        bar.AddComponent<MeshSpoot>();
        bar.AddComponent<driftBar>();
        Shape("SpinBar", panel, Grid(3, 1)).AddComponent<SpinBar>();
        GUIPositionController frame = Add<GUIPositionController>("HudFrame", panel);
        frame.parent = panel;
        // As the saved scene holds it (its Start runs in the editor too): turned to face back along the
        // panel, so placing the HUD again leaves it where it is.
        frame.transform.localRotation = Quaternion.Euler(0, 180, 0);
        HudElementController corner = Add<HudElementController>("HudCorner", frame.gameObject);
        corner.parentCamera = Camera;
        // The corner element follows the drift sign's transform.
        corner.ParentObject = Find("DriftSign").transform;
        // Adds the controls to the Gameplay panel's anchored objects; the Tutorial panel anchors
        // the same object below.
        Anchor(controls);

        On(Tutorial);
        // Names carry a Tutorial prefix because every registered name must be unique.
        Button<GameplayButton>("TutorialPause", panel, 5, 0, "PAUSE").type = GameplayButtonType.PAUSE;
        Button<GameplayButton>("TutorialExit", panel, 4, 0, "EXIT").type = GameplayButtonType.EXIT;
        Button<GameplayButton>("TutorialSummary", panel, 3, 0, "RESULTS").type = GameplayButtonType.SUMMARY;
        Anchor(controls);
    }

    void BuildOtherScreens()
    {
        On(Summary);
        Title("SummaryTitle", "SUMMARY");
        // Content creates the group hidden and anchored to the Summary panel.
        GameObject results = Content("SummaryResults");
        // The results group sits at the panel's origin, so Grid(2, 1) is a panel-space spot.
        results.AddComponent<SummaryControler>().OnTimeAtackObject = Text("TimeAttackResult", results, Grid(2, 1), "TIME ATTACK").gameObject;
        Text("TotalScore", results, Grid(2, 2), "").gameObject.AddComponent<TotalScoreText>();
        Stars stars = Add<Stars>("Stars", results, Grid(2, 3));
        stars.stars = new[] { Shape("Star1", stars.gameObject, Vector3.zero), Shape("Star2", stars.gameObject, Vector3.zero), Shape("Star3", stars.gameObject, Vector3.zero) };
        Social("ShareScore", 0, 5, SocialButton.SocialButtonType.ShareScore, "SHARE SCORE");
        Button<GameplayButton>("Retry", panel, 1, 5, "RETRY").type = GameplayButtonType.PLAY;
        ChangeCameraMenu toMenu = Go("SummaryMenu", 2, 5, "MENU", MainMenu);
        // Continue forwards its touch to the MENU button, which is stored in a MenuButton array.
        Button<MultipleButton>("Continue", panel, 3, 5, "CONTINUE").functionButtons = new MenuButton[] { toMenu };

        On(TimeShift);
        Title("TimeShiftTitle", "TIME SHIFT");
        Go("TimeShiftBack", 0, 0, "BACK", null, true);
        Video("VideoTimeShift", WatchVideo.VideoEarnType.BULLET_TIME, 0, 2, "SLOW MOTION FOR A VIDEO");
        Video("VideoExtraTime", WatchVideo.VideoEarnType.EXTRA_TIME, 3, 2, "EXTRA TIME FOR A VIDEO");
        Button<EatTime>("EatTime", panel, 0, 5, "EMPTY METER");

        On(UnlockSeason);
        Title("UnlockTitle", "SEASONS");
        Go("UnlockBack", 0, 0, "BACK", null, true);
        // The unlock button's label is null; its four state texts share one spot under it, inside
        // a hidden, anchored content group.
        UnlockNextSeason unlock = Button<UnlockNextSeason>("UnlockNextSeason", Content("UnlockOffer"), 2, 2, null);
        unlock.buy = Text("UnlockBuy", unlock.gameObject, Vector3.zero, "UNLOCK NEXT SEASON").gameObject;
        unlock.need_more_gold = Text("UnlockNeedMoreGold", unlock.gameObject, Vector3.zero, "NEED MORE CASH").gameObject;
        unlock.great_deal = Text("UnlockGreatDeal", unlock.gameObject, Vector3.zero, "SEASON UNLOCKED").gameObject;
        unlock.info_all_allready_unlocked = Text("UnlockAllUnlocked", unlock.gameObject, Vector3.zero, "ALL SEASONS OPEN").gameObject;
        unlock.unlockText = Add<Cash_or_Bullet_Text>("UnlockPrice", unlock.gameObject, new Vector3(0, -0.5f, 0));
        // The price component's TextMesh is added after it, on the same object.
        unlock.unlockText.gameObject.AddComponent<TextMesh>();

        On(Loading);
        Title("LoadingTitle", "LOADING");
        GameObject done = Text("LoadingDone", panel, Grid(2, 3), "READY").gameObject;
        // The READY text starts inactive, and the spinner is given it to enable.
        done.SetActive(false);
        Add<EnableOtherAfterTime>("LoadingSpinner", panel, Grid(2, 3)).object_to_enable = done;
    }

    /// <summary>The overlay windows: the sale offer over the main menu, the time-shift info.</summary>
    void BuildNotifications()
    {
        ExtraNotification notes = Add<ExtraNotification>("Notifications", Root);
        // The offer window sits at MainMenu's position plus (0, 0, 11), giving (0, 100, -989), one
        // unit short of the main menu panel's z offset of 12.
        GameObject offerWindow = Obj("OfferWindow", notes.gameObject, MainMenu.transform.position + new Vector3(0, 0, 11));
        notes.offerWindow = offerWindow.AddComponent<ExtraNotificationWindow>();
        // From here on the grid helpers place into this window; it has no ShowHideInMenu, so
        // Anchor and Content must not be used while it is the panel.
        panel = offerWindow;
        Text("OfferText", offerWindow, Grid(2, 2), "TRUCK ON SALE");
        SpecialOffersManager offers = Add<SpecialOffersManager>("SpecialOffersManager", Root);
        offers.buyListenerForCarSaleWindow = Button<BuyListener>("BuySaleCar", offerWindow, 2, 3, "");
        // This lookup needs BuildMainMenu to have run, or PromotionButton is null.
        offers.PromotionButton = Find<ShowOffer>("ShowOffer");
        Go("CloseOffer", 3, 3, "CLOSE", MainMenu);
        // The window is hidden before Root is activated.
        offerWindow.SetActive(false);

        // TimeShift (id 7) is at (700, 100, -1000), so the info window lands at (700, 95, -989).
        GameObject info = Obj("TimeShiftInfo", notes.gameObject, TimeShift.transform.position + new Vector3(0, -5, 11));
        Text("TimeShiftInfoText", info, Vector3.zero, "SLOW MOTION REFILLS WHILE YOU ARE AWAY");
        // Menu named the panel "TimeShiftMenu" + "Panel".
        Find("TimeShiftMenuPanel").GetComponent<ShowHideInMenu>().windowToShow = info.AddComponent<ExtraNotificationWindow>();
        info.SetActive(false);
    }

    // ---- helpers ----

    GameObject Part(string name, GameObject parent, Vector3 local)
    {
        // Part makes an object without registering it. With a null parent it stays at the top
        // level, and the position set afterwards is local to whatever parent it received.
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = local;
        return go;
    }

    GameObject Obj(string name, GameObject parent, Vector3 local = default(Vector3))
    {
        // A duplicate name throws before any object is created, so the map and the Objects list
        // stay in step.
        if (named.ContainsKey(name)) throw new ArgumentException("two objects named " + name);
        GameObject go = Part(name, parent, local);
        named[name] = go;
        Objects.Add(go);
        return go;
    }

    T Add<T>(string name, GameObject parent, Vector3 local = default(Vector3)) where T : Component
    {
        return Obj(name, parent, local).AddComponent<T>();
    }

    GameObject Shape(string name, GameObject parent, Vector3 local)
    {
        GameObject go = Obj(name, parent, local);
        // Shape adds only a MeshRenderer, with no MeshFilter or mesh.
        go.AddComponent<MeshRenderer>();
        return go;
    }

    TextMesh Text(string name, GameObject parent, Vector3 local, string text)
    {
        TextMesh mesh = Add<TextMesh>(name, parent, local);
        mesh.text = text;
        return mesh;
    }

    void Title(string name, string text)
    {
        // Titles sit at y = 5.3 on the panel, above grid row 0 at y = 4.5.
        Text(name, panel, new Vector3(0, 5.3f, 0), text).gameObject.AddComponent<TextPrint>();
    }

    static Vector3 Grid(int col, int row)
    {
        // Columns are 3.2 apart starting at x = -8 and rows are 1.5 apart starting at y = 4.5. For
        // example, Grid(5, 5) = (8, -3, 0) and Grid(2, 3) = (-1.6, 0, 0).
        return new Vector3(-8 + 3.2f * col, 4.5f - 1.5f * row, 0);
    }

    /// <summary>A button on the current screen's grid: a box collider on the UI layer, and the label as
    /// its own TextMesh when given.</summary>
    T Button<T>(string name, GameObject parent, int col, int row, string label) where T : Touchable
    {
        GameObject go = Obj(name, parent);
        // The world position comes from the current panel's grid after parenting, so a button
        // lands on the panel's cell even when its parent is a group or another button.
        go.transform.position = panel.transform.TransformPoint(Grid(col, row));
        go.layer = UiLayer;
        // A 3 x 1.3 box inside a 3.2 x 1.5 cell leaves a 0.2 gap between neighbouring buttons.
        go.AddComponent<BoxCollider>().size = new Vector3(3, 1.3f, 0.2f);
        if (label != null) go.AddComponent<TextMesh>().text = label;
        return go.AddComponent<T>();
    }

    ChangeCameraMenu Go(string name, int col, int row, string label, CameraMenuParametrs menu, bool back = false)
    {
        ChangeCameraMenu button = Button<ChangeCameraMenu>(name, panel, col, row, label);
        // A null menu with back set returns to the previous screen.
        button.menu = menu;
        button.back = back;
        return button;
    }

    /// <summary>A driving control: a collider on TouchSteering's layer with the tag it reads.</summary>
    GameObject Control(string name, GameObject parent, int col, int row, string tag)
    {
        GameObject go = Shape(name, parent, Vector3.zero);
        // The position is set in world space from the panel's grid, like Button, whatever the
        // parent group is.
        go.transform.position = panel.transform.TransformPoint(Grid(col, row));
        go.layer = DrivingLayer;
        go.tag = tag;
        go.AddComponent<BoxCollider>().size = new Vector3(3, 1.3f, 0.2f);
        return go;
    }

    SocialButton Social(string name, int col, int row, SocialButton.SocialButtonType type, string label, GameObject parent = null)
    {
        // Without a parent the button goes on the current panel; the label is null, so the text
        // lives in the four state objects below.
        SocialButton button = Button<SocialButton>(name, parent ?? panel, col, row, null);
        button.type = type;
        button.ButtonGFX = Text(name + "Icon", button.gameObject, Vector3.zero, label).gameObject;
        button.LoadGFX = Text(name + "Loading", button.gameObject, Vector3.zero, "...").gameObject;
        button.SuccessGFX = Text(name + "Done", button.gameObject, Vector3.zero, "THANKS").gameObject;
        // Log-in shows no reward note; the other social buttons show the cash note.
        button.InfoGFX = Text(name + "Info", button.gameObject, new Vector3(0, -0.5f, 0), type == SocialButton.SocialButtonType.LogIn ? "" : "+100 CASH").gameObject;
        return button;
    }

    /// <summary>A rewarded-video offer: its button and the four state panels WatchVideo switches.</summary>
    void Video(string name, WatchVideo.VideoEarnType type, int col, int row, string offer)
    {
        // The offer sits at its grid cell as a local position under the panel, and its button is
        // placed on the same cell through Button.
        WatchVideo video = Add<WatchVideo>(name, panel, Grid(col, row));
        video.type = type;
        video.DefaultObject = Text(name + "Offer", video.gameObject, new Vector3(0, -0.6f, 0), offer).gameObject;
        // The button belongs to the offer panel: it hides while a video loads and after its result.
        video.buttonWithDelegate = Button<ButtonWithDelegate>(name + "Button", video.DefaultObject, col, row, "WATCH VIDEO");
        video.additionalButtons = new ButtonWithDelegate[0];
        video.OnLoadingObject = Text(name + "Loading", video.gameObject, new Vector3(0, -0.6f, 0), "LOADING VIDEO").gameObject;
        video.OnSuccessObject = Text(name + "Success", video.gameObject, new Vector3(0, -0.6f, 0), "REWARD ADDED").gameObject;
        video.OnFailureObject = Text(name + "Failure", video.gameObject, new Vector3(0, -0.6f, 0), "NO VIDEO NOW").gameObject;
    }

    /// <summary>A drop-down item one grid row (1.5) below the one above it.</summary>
    ObjectWithSpacing Spaced(GameObject go)
    {
        ObjectWithSpacing spacing = go.AddComponent<ObjectWithSpacing>();
        spacing.down = 1.5f;
        return spacing;
    }

    /// <summary>An object the current screen's panel takes in (and activates) each time it is shown.</summary>
    void Anchor(GameObject o)
    {
        ShowHideInMenu show = panel.GetComponent<ShowHideInMenu>();
        // Copies the existing array into a list, appends o and converts back; this relies on Menu
        // having set ObjectsToAnchor to an empty array.
        show.ObjectsToAnchor = new List<GameObject>(show.ObjectsToAnchor) { o }.ToArray();
    }

    /// <summary>A part of the current screen that starts hidden and is enabled as the screen shows, so
    /// what it reads on enable (score, seasons) is read then.</summary>
    GameObject Content(string name)
    {
        GameObject group = Obj(name, panel);
        Anchor(group);
        group.SetActive(false);
        return group;
    }

    /// <summary>A screen 100 units along x per id: its start spot for the car, and its panel of buttons,
    /// shown and hidden with the screen.</summary>
    CameraMenuParametrs Menu(string name, int id, bool gameplay = false)
    {
        // A screen's world position is (100 * id, 100, -1000); for example, PlayMenu (id 3) is at
        // (300, 100, -1000).
        CameraMenuParametrs screen = Add<CameraMenuParametrs>(name, Root, new Vector3(100 * id, 100, -1000));
        screen.id = id;
        screen.gameplay_camera = gameplay;
        screen.cameraDepth = new float[0];
        screen.DefaultStartPosition = Obj(name + "CarSpot", screen.gameObject, new Vector3(0, -3, 16)).transform;
        // The panel is 12 units ahead of the screen on z, which is the plane every grid helper
        // places into.
        Obj(name + "Panel", screen.gameObject, new Vector3(0, 0, 12)).AddComponent<ShowHideInMenu>().ObjectsToAnchor = new GameObject[0];
        return screen;
    }

    void On(CameraMenuParametrs screen)
    {
        // Uses the screen's object name as given to Menu, so Garage maps to "GaragePanel".
        panel = Find(screen.name + "Panel");
    }

    /// <summary>An item as Unity deserialises it (its constructor may be private); a free item is the
    /// default one, owned from the start.</summary>
    static T Item<T>(int id, int price) where T : PlayerItem
    {
        // Passing true to CreateInstance allows a non-public parameterless constructor.
        T item = (T)Activator.CreateInstance(typeof(T), true);
        // The same id is used both for the saved preferences and for the menu.
        item.id_prefs = item.id_menu = id;
        item.price = price;
        item.default_item = price == 0;
        return item;
    }
}
