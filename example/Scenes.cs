// The scene builders: each creates the objects that the scene file would hold and sets each serialized field as the
// scene would, with blank sprites for art.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static class Scenes
{
    public static void Register()
    {
        Engine.Scenes["Menu"] = Menu;
        Engine.Scenes["GamePlay"] = GamePlay;
    }

    /// <summary>
    /// This runs inside Engine.LoadScene, which holds back every Awake until the builder returns,
    /// so fields assigned after AddComponent are already set when Awake reads them.
    /// </summary>
    static void Menu()
    {
        GameObject menu = New("Menu");
        MenuManager manager = menu.AddComponent<MenuManager>();
        manager.MenuPanel = New("MenuPanel");
        manager.LevelSelectionPanel = New("LevelSelectionPanel");
        manager.QuitPanel = New("QuitPanel");
        manager.LoadingPanel = New("LoadingPanel");
        manager.StorePanel = New("StorePanel");
        manager.SettingPanel = New("SettingPanel");
        // WatchVideo starts inactive, so the example's Find cannot reach it until a script
        // activates it.
        manager.WatchVideo = New("WatchVideo", manager.StorePanel.transform, active: false);
        manager.TotalCash1 = New("TotalCash1", manager.MenuPanel.transform).AddComponent<Text>();
        manager.TotalCash2 = New("TotalCash2", manager.LevelSelectionPanel.transform).AddComponent<Text>();
        manager.Musicbtn = New("MusicButton", manager.SettingPanel.transform).AddComponent<Image>();
        manager.Soundbtn = New("SoundButton", manager.SettingPanel.transform).AddComponent<Image>();
        manager.MusicSoundOnOff = new[] { "MusicOn", "MusicOff", "SoundOn", "SoundOff" }.Select(n => new Sprite { name = n }).ToArray();
        // StoreElements starts inactive, so its StoreManager gets no Start or Update, and its
        // DialoguePanel child cannot be found until StoreElements is activated.
        manager.StoreElements = New("StoreElements", active: false);
        manager.MenuElements = New("MenuElements");
        manager.backgroundMusic = New("BackgroundMusic").AddComponent<AudioSource>();
        menu.AddComponent<LevelSelectionDemo>().LeveNo = New("LevelInput", manager.LevelSelectionPanel.transform).AddComponent<InputField>();
        manager.StoreElements.AddComponent<StoreManager>()._DialoguePanel = New("DialoguePanel", manager.StoreElements.transform);
        New("yszc").AddComponent<yszc>();
        New("YuanSheng").AddComponent<YuanSheng>();
    }

    static void GamePlay()
    {
        GameController game = New("GameController").AddComponent<GameController>();

        GameObject bus = New("Bus", tag: "Player");
        PlayerController player = bus.AddComponent<PlayerController>();
        bus.AddComponent<Rigidbody>();
        bus.AddComponent<BoxCollider>();
        // x runs 3, 2, 1, 0, 0 and z is 0 except for the last point. So WalkIn1 sits at (3,0,0)
        // beside the door at x 2, and WalkIn5 sits at (0,0,-1) in the aisle.
        Set(player, "walkInPoints", new[] { 3f, 2, 1, 0, 0 }.Select((x, i) => New("WalkIn" + (i + 1), bus.transform, x, 0, i < 4 ? 0 : -1).transform).ToList());
        // i % 2 * 2 - 1 alternates x between -1 and 1, and -2 - i / 2 gives z of -2, -2, -3, -3,
        // -4, -4. That makes three rows of two seats, with Seat1 at (-1,0,-2).
        Set(player, "seats", Enumerable.Range(0, 6).Select(i => New("Seat" + (i + 1), bus.transform, i % 2 * 2 - 1, 0, -2 - i / 2)).ToList());
        Set(player, "boardingTime", 5f);
        Set(player, "busDoor", New("BusDoor", bus.transform, 2).AddComponent<Animator>());

        // The three stops sit at x 6, at z 0, 100 and 50; only MidStop is tagged Mid, which
        // PlayerController checks before isPick.
        GameObject pick = Stop("PickStop", 0), drop = Stop("DropStop", 100), mid = Stop("MidStop", 50, "Mid");
        GameObject spots = New("PassengerSpots", pick.transform, 8);
        for (int i = 0; i < 3; i++)
        {
            New("Spot" + (i + 1), spots.transform, 8, 0, i);
        }
        // The passengers stand on the spots' positions and are children of PassengerSpots, so
        // moving the pick stop moves them too.
        GameObject[] passengers = Enumerable.Range(0, 3).Select(i => New("Passenger" + (i + 1), spots.transform, 8, 0, i)).ToArray();
        foreach (GameObject passenger in passengers)
        {
            passenger.AddComponent<PassengerController>();
            passenger.AddComponent<Rigidbody>();
            passenger.AddComponent<BoxCollider>();
        }
        // All three stops share one controller, one parent and the same passenger array.
        foreach (GameObject stop in new[] { pick, drop, mid })
        {
            BusStop busStop = stop.AddComponent<BusStop>();
            Set(busStop, "gameController", game);
            Set(busStop, "pessengerParent", spots);
            Set(busStop, "PessengerArr", passengers);
        }
        game.pessengerPickPoints = new[] { pick.transform };
        // There is one city with one path; DropStop is its drop point, which GameController.Awake
        // marks as not a pick stop.
        game.cities = new[] { new City { cityPath = new[] { new CityPaths { cash = 100, pessengerDropPoint = drop.transform } } } };

        GameObject walker = New("Driver", null, 3, 0, -6);
        Driver driver = walker.AddComponent<Driver>();
        walker.AddComponent<BoxCollider>();
        Set(driver, "driverAnim", walker.AddComponent<Animator>());
        Set(driver, "camFade", New("FadeCanvas").AddComponent<Animator>());
        Set(driver, "buttonCanvus", New("ButtonCanvas"));
        // DriverPoint at (3,0,-3) is a trigger lying between the driver at (3,0,-6) and the bus,
        // and it carries the DriverPoint tag.
        GameObject driverPoint = New("DriverPoint", null, 3, 0, -3, "DriverPoint");
        driverPoint.AddComponent<BoxCollider>().isTrigger = true;
        New("SeatedDriver", driverPoint.transform, -1, 0, 1, active: false);
        New("FadeCamera").AddComponent<FadeCamera>();

        GameObject car = New("Car", null, 20, 0, 0, "Traffic");
        car.AddComponent<FrontTrigger>();
        // The car's path runs up the x = 20 lane from (20,0,0) to (20,0,60).
        Set(car.AddComponent<SWS.splineMove>(), "pathPoints", new List<Transform> { New("CarPath1", null, 20).transform, New("CarPath2", null, 20, 0, 60).transform });
        car.AddComponent<Rigidbody>();
        car.AddComponent<BoxCollider>().isTrigger = true;
        for (int i = 0; i < 4; i++)
        {
            // 19 + i % 2 * 2 gives x of 19, 21, 19, 21, and 1 - i / 2 * 2 gives z of 1, 1, -1, -1.
            // That puts a wheel at each corner around the car at (20,0,0).
            New("Wheel" + (i + 1), car.transform, 19 + i % 2 * 2, 0, 1 - i / 2 * 2).AddComponent<WheelRotation>();
        }
    }

    /// <summary>A stop on the road beside the bus, with three exit points as its first children; a pick stop's
    /// first child is also where its walk-in passengers appear.</summary>
    static GameObject Stop(string name, float z, string tag = "Untagged")
    {
        GameObject stop = New(name, null, 6, 0, z, tag);
        stop.AddComponent<BoxCollider>().isTrigger = true;
        for (int i = 0; i < 3; i++)
        {
            // The exits sit at x 6, 7 and 8, two units past the stop; for DropStop at z 100 they
            // sit at z 102.
            New("Exit" + (i + 1), stop.transform, 6 + i, 0, z + 2);
        }
        return stop;
    }

    static GameObject New(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool active = true)
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y, z);
        // Position is set before parenting because the parent setter keeps the world position, so
        // x, y and z are world coordinates; the new object has no children yet for the move to
        // carry.
        o.transform.parent = parent;
        o.SetActive(active);
        return o;
    }

    /// <summary>A private serialized field, as the scene file sets it.</summary>
    static void Set(object component, string field, object value)
    {
        // GetField returns null for a misspelt name or a private field declared on a base class,
        // and the call then throws NullReferenceException while the scene is built.
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
    }
}
