// Builds each scene of the game from code, as the Unity editor's scene files would hold them: just
// the objects, names, tags, layers and field links that the scripts look up or use. Missing art is
// a blank placeholder.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The same six-gear array is given to every garage car and player car.
    /// </summary>
    static readonly float[] gearRatio = { 4.31f, 2.71f, 1.88f, 1.41f, 1.13f, 0.93f };

    // A fresh run: the scene list, the StartUpController kept across loads, then the main menu.
    public static void Boot()
    {
        // The names registered here are the ones scripts pass to Application.LoadLevel, such as
        // "mainMenuScene" from the settings screen's back button.
        EngineHost.Reset();
        EngineHost.AddScene("mainMenuScene", MainMenuScene);
        EngineHost.AddScene("settingsSoundMenu", () => Make("SettingsController").AddComponent<settingSoundVolumeController_Script>());
        EngineHost.AddScene("carGarageScene", GarageScene);
        EngineHost.AddScene("loadingScene", LoadingScene);
        EngineHost.AddScene("gamePlayScene", GamePlayScene);
        EngineHost.AddScene("gameOverScene", GameOverScene);
        EngineHost.AddScene("creditsScene", () => Make("CreditsController").AddComponent<CreditsController_Script1>());
        EngineHost.AddScene("moreGamesScene", () => Make("MoreGamesController").AddComponent<MoreGamesController_Script>());
        // The start-up controller is built outside any scene, before the first load; its script
        // keeps it with DontDestroyOnLoad, and the settings screen finds it with FindObjectOfType.
        EngineHost.Build(StartUpController);
        Application.LoadLevel("mainMenuScene");
        EngineHost.LoadPending();
    }

    /// <summary>
    /// Position is local, so for a child the numbers are offsets from its parent, and a null parent
    /// leaves the object at the root.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// The size goes on the object's scale, not on the collider; returning the collider lets a call
    /// be chained to tag it or reach its object.
    /// </summary>
    static Collider Box(GameObject go, float width, float height, float length, bool isTrigger = false)
    {
        go.transform.localScale = new Vector3(width, height, length);
        var collider = go.AddComponent<Collider>();
        collider.isTrigger = isTrigger;
        return collider;
    }

    // Sets a private [SerializeField] field, as the inspector does.
    static void Link(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);

    static void StartUpController()
    {
        var go = Make("StartUpController");
        var sound = go.AddComponent<StartUpSoundController_Script>();
        sound.menuBGMusic = Make("MenuMusic", go).AddComponent<AudioSource>();
        sound.gamePlayBGMusic = Make("GamePlayMusic", go).AddComponent<AudioSource>();
        // This AudioSource sits on the controller itself, unlike the two music sources on
        // children, because StartUpSoundController_Script.Awake takes its own object's AudioSource
        // as buttonSound, whose volume SoundController_Script copies for the engine.
        go.AddComponent<AudioSource>();
    }

    static void MainMenuScene()
    {
        Make("MainMenuController").AddComponent<MainMenuController_Script>();
        Make("quit").AddComponent<quit>().quitex = new Texture { name = "quitex" };
        var menu = Make("MainMenu").AddComponent<MainMenu>();
        var quitePanel = Make("Quite_Panel", menu.gameObject);
        // The quit panel starts hidden; the strings given to Link below must be MainMenu's private
        // field names as spelled there.
        quitePanel.SetActive(false);
        var soundButton = Make("SoundButton", menu.gameObject);
        soundButton.AddComponent<Image>();
        Link(menu, "Main_Menu", Make("Main_Menu", menu.gameObject));
        Link(menu, "Quite_Panel", quitePanel);
        Link(menu, "soundon", new Sprite { name = "soundon" });
        Link(menu, "soundoff", new Sprite { name = "soundoff" });
        Link(menu, "soundbtn", soundButton.AddComponent<Button>());
    }

    static (WheelCollider, WheelCollider) FrontWheels(GameObject car)
    {
        // Every car gets a Rigidbody and a 2 by 1.5 by 4 body box, with front wheels 1 unit to
        // each side and 1.5 ahead of its centre.
        car.AddComponent<Rigidbody>();
        Box(car, 2, 1.5f, 4);
        return (Make("FrontLeftWheel", car, -1, 0, 1.5f).AddComponent<WheelCollider>(),
            Make("FrontRightWheel", car, 1, 0, 1.5f).AddComponent<WheelCollider>());
    }

    static void GarageScene()
    {
        var garage = Make("GarageController").AddComponent<GarageController_Script>();
        garage.grageCarsArray = Enumerable.Range(1, 6).Select(i =>
        {
            // All six garage cars share one position and start inactive, so none shows until a
            // script activates it.
            var car = Make("GarageCar" + i, null, -29.47121f, -11.43495f, -79.96838f);
            var script = car.AddComponent<GarageCar_Script>();
            (script.FrontLeftWheel, script.FrontRightWheel) = FrontWheels(car);
            script.GearRatio = gearRatio;
            car.SetActive(false);
            return car;
        }).ToArray();
        // The two targets stand on the cars' line, about 20 and 40 units ahead along z (from
        // -79.97 to -60 and -40).
        var target1 = Make("Target1", null, -29.47121f, -11.43495f, -60);
        Box(target1, 4, 2, 1);
        target1.AddComponent<GarageTarget1Controller_Script>();
        var target2 = Make("Target2", null, -29.47121f, -11.43495f, -40);
        Box(target2, 4, 2, 1);
        target2.AddComponent<GarageTarget2Controller_Script1>();
        garage.targetArray = new[] { target1, target2 };
    }

    static void LoadingScene()
    {
        Make("LoadingController").AddComponent<LoadingScript>();
        var sprite = Make("AnimateLoadingSprite");
        sprite.AddComponent<Renderer>();
        sprite.AddComponent<AnimateLoadingSprite>();
    }

    static void GamePlayScene()
    {
        Box(Make("Road"), 400, 1, 400, true).tag = "roadColliders";
        string[] checkPoints = { "1", "2", "3" };
        for (int i = 0; i < checkPoints.Length; i++)
        {
            // Checkpoint 1 sits at (0,0,5), 2 at (0,0,150) and 3 at (150,0,150), turned 0, 90 and
            // 180 degrees. Timer_Script counts the objects tagged "checkPoints" as checkpoints per
            // lap, so adding one here changes its time estimates.
            var checkPoint = Make(checkPoints[i], null, i == 2 ? 150 : 0, 0, i == 0 ? 5 : 150);
            checkPoint.tag = "checkPoints";
            checkPoint.transform.localRotation = Quaternion.Euler(0, 90 * i, 0);
            Box(checkPoint, 20, 4, 2, true);
            checkPoint.AddComponent<CheckPointController_Script>();
        }
        // The finish line at z -2 lies just behind checkpoint 1 at z 5.
        Box(Make("FinishLine", null, 0, 0, -2), 20, 4, 2, true).gameObject.AddComponent<FinishLineController_Script>();
        Make("Timer").AddComponent<Timer_Script>();
        Make("PauseController").AddComponent<PauseController_Script>();
        var gameManager = Make("GameManager").AddComponent<GameManager>();
        var pausePanel = Make("PausePanel", gameManager.gameObject);
        pausePanel.SetActive(false);
        // The pause panel starts hidden and is handed to GameManager, with a HUD object as the
        // only entry in its other list.
        Link(gameManager, "pasuepanel", pausePanel);
        Link(gameManager, "otherobj", new[] { Make("HUD") });
        // Select passes 1 to 6, so the cars are PlayerCar1 to PlayerCar6; the same array goes to
        // the camera and to the cars controller.
        var playerCars = Enumerable.Range(1, 6).Select(PlayerCar).ToArray();
        var mainCamera = Make("Main Camera");
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<CameraSmoothFollow_Script>().targetsArray = playerCars;
        Make("frontCamera").AddComponent<Camera>();
        // Both waypoint routes have the same shape, the second shifted 8 units along x.
        WayPoints<WayPoint2>("WayPoint_", 0);
        WayPoints<WayPoint>("WayPointB_", 8);
        var cars = Make("CarsController").AddComponent<carsController_Script>();
        cars.playerCarArray = playerCars;
        cars.enemyCarArray = Enumerable.Range(1, 5).Select(Rival).ToArray();
    }

    static GameObject PlayerCar(int number)
    {
        var car = Make("PlayerCar" + number);
        car.tag = "playerCar";
        var script = car.AddComponent<PlayerCar_Script>();
        (script.FrontLeftWheel, script.FrontRightWheel) = FrontWheels(car);
        script.GearRatio = gearRatio;
        Box(Make("FL_Collider", car, -1, 0, 2), 0.5f, 1, 0.5f);
        Box(Make("Body", car), 2, 1.5f, 4).gameObject.layer = 8;
        car.AddComponent<AudioSource>();
        car.AddComponent<SoundController_Script>();
        car.SetActive(false);
        return car;
    }

    static GameObject Rival(int number)
    {
        // Rivals line up 4 units apart along x, from 4 for Enemy_AICar01 to 20 for Enemy_AICar05,
        // each with its own tag from enemyCar1 to enemyCar5.
        var car = Make("Enemy_AICar0" + number, null, 4 * number);
        car.tag = "enemyCar" + number;
        car.AddComponent<Rigidbody>();
        Box(car, 2, 1.5f, 4);
        Box(Make("Body", car), 2, 1.5f, 4).gameObject.layer = 8;
        var script = car.AddComponent<AI_Script3>();
        // The four wheels are small boxes near the body's corners, and the script gets their
        // transforms, not their colliders.
        script.frontLeftWheel = Box(Make("FL", car, -1, 0, 1.5f), 0.5f, 1, 1).transform;
        script.frontRightWheel = Box(Make("FR", car, 1, 0, 1.5f), 0.5f, 1, 1).transform;
        script.backLeftWheel = Box(Make("BL", car, -1, 0, -1.5f), 0.5f, 1, 1).transform;
        script.backRightWheel = Box(Make("BR", car, 1, 0, -1.5f), 0.5f, 1, 1).transform;
        return car;
    }

    // A looping chain of four waypoints around the track, the first marked as its start.
    static void WayPoints<T>(string prefix, float offset) where T : WayPointChain<T>, new()
    {
        // Points go by x and z: (0,100), (100,100), (100,0) and (50,-50), each x plus the offset,
        // each a 10 by 10 trigger.
        var points = new[] { (0, 100), (100, 100), (100, 0), (50, -50) }.Select((p, i) =>
        {
            var point = Make(prefix + (i + 1), null, p.Item1 + offset, 0, p.Item2);
            Box(point, 10, 2, 10, true);
            return point.AddComponent<T>();
        }).ToArray();
        for (int i = 0; i < points.Length; i++)
            points[i].next = points[(i + 1) % points.Length];
        // Only the first point is marked, so WayPointChain<T>.Awake sets that class's static start
        // to it.
        points[0].isStart = true;
    }

    static void GameOverScene()
    {
        var gameOver = Make("GameOverController").AddComponent<GameOverController_Script>();
        // Six name texts and six time texts, one pair per finishing position, matching the six
        // times Timer_Script ranks.
        gameOver.playername = Enumerable.Range(1, 6).Select(i => Make("Name" + i).AddComponent<Text>()).ToArray();
        gameOver.playertime = Enumerable.Range(1, 6).Select(i => Make("Time" + i).AddComponent<Text>()).ToArray();
    }
}
