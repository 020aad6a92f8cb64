// The host's scenes, built in code as the scene files would hold them: one of each thing the scripts
// look up by tag or field, with blank placeholders for art and sound.
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Water;

/// <summary>
/// Each scene's build method fills these static fields with the components the host then drives
/// directly, so after a load they refer to that scene's objects, and fields set only by the other
/// scene keep whatever they last referred to.
/// </summary>
public static class Scenes
{
    public static MainMenu mainMenu;
    public static LevelSelection levelSelection;
    public static Text fpsText;
    public static ThirdPerson player;
    public static EasyJoystick joystick;
    public static UIWork ui;
    public static CarScript car;
    public static Lift lift;
    // The buttons, menus and labels, for the host to tell what the UI shows.
    public static readonly System.Collections.Generic.List<GameObject> shown = new System.Collections.Generic.List<GameObject>();

    // Lists the scenes in build order: "MainMenu" is 0, "Level1" is 1.
    public static void Register()
    {
        // Returns at once when any scene is already listed, so a second call appends nothing and
        // the two indexes below stay as they are.
        if (Engine.scenes.Count > 0) return;
        // List order gives the build index: LoadScene(0) builds the menu, and a load of "Level1"
        // by name finds it at index 1.
        Engine.scenes.Add(("MainMenu", MainMenuScene));
        Engine.scenes.Add(("Level1", Level1Scene));
    }

    static void MainMenuScene()
    {
        // LoadScene has already destroyed the previous scene's root objects, and clearing the list
        // keeps their widgets out of what the host reports.
        shown.Clear();
        GameObject menu = Make("Menu");
        menu.AddComponent<AudioSource>();
        mainMenu = menu.AddComponent<MainMenu>();
        mainMenu.PlayBtn = Widget("PlayBtn");
        // A source playing this clip reports isPlaying for 0.2 s of unscaled time after Play.
        mainMenu.BtnSound = Clip("BtnSound", 0.2f);
        levelSelection = menu.AddComponent<LevelSelection>();
        levelSelection.Btn = Widget("LevelBtn");
        menu.AddComponent<Loading>().LoadingTexture = new Texture();
        GameObject music = Make("BGMusic");
        music.AddComponent<AudioSource>();
        music.AddComponent<BGMusic>().BG = Clip("BG", 30);
        GameObject fps = Make("FPS");
        fpsText = fps.AddComponent<Text>();
        // The same Text is kept in fpsText, which the host prints after each step.
        fps.AddComponent<FPSDisplay>().fpsDis = fpsText;
    }

    static void Level1Scene()
    {
        shown.Clear();
        GameObject prefabs = Make("Prefabs");
        // The holder is inactive, so nothing under it gets Start or Update, takes part in contacts
        // or is found by tag. A copy made with Instantiate has no parent and keeps its own
        // activeSelf of true, so copies of these children do run.
        prefabs.SetActive(false);
        Make("Main Camera", "MainCamera", null, 0, 2, -6).AddComponent<Camera>();
        // The box spans y from -2 to -1. The player's capsule at y 0 just meets it: the centres
        // are 1.5 apart and the half-heights add to 0.5 + 1 = 1.5. Neither is a trigger, so both
        // sides get OnCollision messages.
        Make("Terrain", "Terrain", null, 0, -1.5f, 0).AddComponent<BoxCollider>().size = new Vector3(400, 1, 400);

        // The player walks forward along +z: the water, then the slide token, then the gate of ride 1.
        GameObject body = Make("Player", "Player");
        body.AddComponent<AudioSource>();
        // Radius 1 with the default height 2 gives half-sizes of 1 on every axis, the numbers used
        // for the contact ranges below.
        body.AddComponent<CapsuleCollider>().radius = 1;
        player = body.AddComponent<ThirdPerson>();
        player.person = body.AddComponent<Animator>();
        player.swiming = Clip("swiming", 1);
        player.BtnSound = Clip("BtnSound", 0.2f);
        // One EasyJoystick serves both as the player's Move field and as Scenes.joystick, through
        // which the host sets JoystickAxis.
        joystick = player.Move = Make("Joystick").AddComponent<EasyJoystick>();
        player.SlideBtn = Widget("SlideBtn");
        player.SidiBtn = Widget("SidiBtn");
        player.LiftBtn = Widget("LiftBtn");
        // Widgets that carry an Image or Text are reported by the host only while that component
        // is enabled, and bare widgets such as the buttons count while they are active.
        player.SlideMsg = Widget("SlideMsg").AddComponent<Image>();
        player.Lock = Widget("Lock").AddComponent<Image>();
        player.NotMoney = Widget("NotMoney").AddComponent<Image>();
        player.MoneyText = Widget("MoneyText").AddComponent<Text>();
        player.AnimatedMoney = Widget("AnimatedMoney").AddComponent<Text>();
        player.RideOpenImage = Widget("RideOpenImage").AddComponent<Image>();
        player.RideOpenMonetText = Widget("RideOpenMonetText").AddComponent<Text>();
        // Half-sizes 5, 2 and 3 around z 10: with the player's half-size 1, contact holds while
        // the player is within 4 on z, from z 6 to 14. The box is a trigger, so OnTrigger messages
        // go out.
        Trigger(Make("Water", "Water", null, 0, -2, 10), 10, 4, 6);
        // Turned back into a solid box after Trigger, so touching the token sends OnCollision
        // messages. Contact runs from z 22.5 to 25.5.
        Trigger(Make("Token", "slide", null, 0, 0, 24), 1, 4, 1).isTrigger = false;
        // Half-size 2 plus the player's 1: the gate is touched from z 29 to 35.
        Trigger(Make("Ride1 gate", "Ride1", null, 0, 0, 32), 4, 4, 4);

        // The rides a gate spawns; ride[15] is the pendulum. The slides share one looping path.
        GameObject slidePath = Make("SlidePath", "Untagged", null, 0, 0, 60);
        // Children keep their creation order, so GetChild walks the corners of a 20 by 20 square
        // in the listed order. Make sets the parent before the position, so these are world
        // coordinates.
        foreach (Vector3 p in new[] { new Vector3(0, 0, 60), new Vector3(20, 0, 60), new Vector3(20, 0, 80), new Vector3(0, 0, 80) }) Make("SlidePoint", "Untagged", slidePath.transform, p.x, p.y, p.z);
        // Sixteen slots: 0 to 14 hold Ride1 to Ride15, each with a Slide, and slot 15 holds the
        // pendulum, which has none.
        player.ride = new GameObject[16];
        for (int i = 0; i < 15; i++)
        {
            player.ride[i] = Make("Ride" + (i + 1), "Untagged", prefabs.transform);
            // pathGroup points outside the copied hierarchy, so a copy made by Instantiate keeps
            // using this one shared path.
            player.ride[i].AddComponent<Slide>().pathGroup = slidePath.transform;
        }
        player.ride[15] = Make("Pendulum", "Untagged", prefabs.transform);

        GameObject canvas = Make("UI");
        canvas.AddComponent<AudioSource>();
        canvas.AddComponent<Loading>().LoadingTexture = new Texture();
        ui = canvas.AddComponent<UIWork>();
        ui.BtnSound = Clip("BtnSound", 0.2f);
        ui.PauseBtn = Widget("PauseBtn");
        ui.PauseMenu = Widget("PauseMenu");
        ui.GameOverMenu = Widget("GameOverMenu");
        // An Image widget, not the static ThirdPerson.slideCount counter that the host prints.
        ui.slideCount = Widget("SlideCount").AddComponent<Image>();
        ui.SlideCountDark = Widget("SlideCountDark").AddComponent<Image>();

        // The visitors: a roaming one on its own path under the AI holder, and the enemies AISpawn places.
        GameObject allAI = ui.AllAiwork = Make("AllAI");
        GameObject visitor = Make("Visitor", "Untagged", allAI.transform, -20, 0, 0);
        visitor.AddComponent<NavMeshAgent>();
        AIScript roaming = visitor.AddComponent<AIScript>();
        // The two path points are roots rather than children of the visitor, so moving the visitor
        // leaves them in place.
        roaming.path = new System.Collections.Generic.List<Transform> { Make("VisitorPoint", "Untagged", null, -20, 0, 30).transform, Make("VisitorPoint", "Untagged", null, -40, 0, 0).transform };
        GameObject aiPath = Make("AIPath", "AIPath", null, -30, 0, 0);
        Make("AIPoint", "Untagged", aiPath.transform, -30, 0, 20);
        Make("AIPoint", "Untagged", aiPath.transform, -50, 0, 0);
        // Like the rides, the enemy sits under the inactive holder, so its AIMove and agent do
        // nothing until it is copied.
        GameObject enemy = Make("Enemy", "Untagged", prefabs.transform);
        enemy.AddComponent<CapsuleCollider>();
        enemy.AddComponent<NavMeshAgent>();
        enemy.AddComponent<AIMove>();
        AISpawn spawn = Make("AISpawn").AddComponent<AISpawn>();
        spawn.Enemy = new[] { enemy };
        spawn.Spawnpoint = Make("Spawnpoints", "Untagged", null, -40, 0, 0).transform;
        Make("SpawnPoint", "Untagged", spawn.Spawnpoint, -40, 0, 10);
        Make("SpawnPoint", "Untagged", spawn.Spawnpoint, -45, 0, -10);

        // The intro drive: the car takes the camera along a path longer than its 14 s drive.
        GameObject carBody = Make("Car", "Untagged", null, -150, 0, -40);
        // Turned 90 degrees about Y, the car's local +z points along world +x. The rotation maps
        // (0, 0, 1) to (1, 0, 0), toward the path points at x -100 to 80.
        carBody.transform.rotation = Quaternion.Euler(0, 90, 0);
        car = carBody.AddComponent<CarScript>();
        car.Player = body;
        // The same object that UIWork holds as AllAiwork.
        car.AllAI = allAI;
        // Make sets the world position after parenting, so the camera starts 2 up and 4 toward
        // world -z of the car, then moves and turns with it.
        car.Cam = Make("CarCamera", "Untagged", carBody.transform, -150, 2, -44);
        car.Cam.AddComponent<Camera>();
        car.pathGroup = Make("CarPath").transform;
        foreach (float x in new[] { -100f, -40f, 20f, 80f }) Make("CarPoint", "Untagged", car.pathGroup, x, 0, -40);

        // Found by tag, this is the Water trigger built above, the first active object tagged
        // Water.
        GameObject water = GameObject.FindGameObjectWithTag("Water");
        water.AddComponent<PlanarReflection>();
        water.AddComponent<WaterBase>();
        Make("WaterTile", "Untagged", water.transform, 0, -2, 10).AddComponent<WaterTile>();

        // The pool step takes the player to the nearest of the eight spawn points.
        Trigger(Make("PoolStep", "PoolStep", null, 20, 0, 0), 2, 4, 2);
        string[] points = { "SpawnPointRide10to12", "SpawnPointRide1to2", "SpawnPointRide3to4", "SpawnPointRide5to7", "SpawnPointRide8to9", "SpawnPointRide13to15", "SpawnPointPendulum", "SpawnPointDreem" };
        // Each point is tagged with its own name and placed at y 10, z 100, with x running from
        // 100 for the first to 240 for the eighth.
        for (int i = 0; i < points.Length; i++) Make(points[i], points[i], null, 100 + 20 * i, 10, 100);

        // The lift: its trigger, the car with its Animator, the platform, the way out and "Finish".
        Trigger(Make("Lift1", "Lift1", null, 40, 0, -2), 2, 4, 6);
        GameObject liftCar = Make("LiftCar", "LiftPress", null, 40, 0, -6);
        lift = liftCar.AddComponent<Lift>();
        lift.lift = liftCar.AddComponent<Animator>();
        // While disabled, the Lift gets neither Start nor Update, though contact messages still
        // reach it.
        lift.enabled = false;
        // A child 1 below the lift car, so it follows the car whenever the car's transform moves.
        Make("LiftPlatform", "Lift", liftCar.transform, 40, -1, -6).AddComponent<BoxCollider>().size = new Vector3(4, 1, 4);
        Trigger(Make("LiftOut1", "LiftOut1", null, 40, 20, -4), 4, 4, 4);
        Make("Finish", "Finish", null, 40, 20, 0);
    }

    /// <summary>
    /// The parent is set while the object is still at the origin, and the position after it, so x,
    /// y and z are always world coordinates. With no parent the object is a root, which the next
    /// LoadScene destroys unless it is kept.
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged", Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.parent = parent;
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    static GameObject Widget(string name)
    {
        GameObject o = Make(name);
        // Only root widgets are listed, and the host filters them by activeInHierarchy and by the
        // enabled flag of their first Behaviour.
        shown.Add(o);
        return o;
    }

    static BoxCollider Trigger(GameObject o, float x, float y, float z)
    {
        BoxCollider box = o.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = true;
        // The box is returned so the caller can resize it or, as for the token, clear isTrigger.
        return box;
    }

    /// <summary>
    /// The clip is mono at 44100 Hz. The cast truncates, so 0.2 s gives 8820 samples and a length
    /// of 8820 / 44100 = 0.2 s.
    /// </summary>
    static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
}
