/*
 * Builds every scene in code. Register fills Host.BuildList with a name and a builder for each
 * scene, and loading a scene runs its builder: title, twenty-four levels sharing one layout,
 * garage and testscene. Builders create objects through Make and attach components through Add,
 * which fills a script's still-empty texture, clip and material fields with named blanks. The
 * sizes and positions given to the boxes decide which of them overlap, and so which trigger and
 * collision messages the level scripts receive.
 */
using System.Reflection;
using UnityEngine;

/// <summary>
/// The build list and, for each scene, the objects that its scripts look up, made in code as the
/// engine's editor would have laid them out.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Clearing first lets Register run again without doubled entries; a scene's build index is
        // its place here, so title is 0, levelNN is NN, garage is 25 and testscene is 26.
        Host.BuildList.Clear();
        Host.BuildList.Add(("title", Title));
        for (int i = 1; i <= 24; i++) Host.BuildList.Add(("level" + i.ToString("00"), Level));
        Host.BuildList.Add(("garage", Garage));
        Host.BuildList.Add(("testscene", TestScene));
    }

    /// <summary>
    /// The position is set after parenting and as localPosition, so at is an offset from the parent
    /// when one is given.
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, Vector3 at = default)
    {
        var g = new GameObject(name) { tag = tag };
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = at;
        return g;
    }

    /// <summary>Adds a component and gives each of its null texture, clip and material fields a blank placeholder named after the field.</summary>
    static T Add<T>(GameObject g) where T : Component
    {
        T c = g.AddComponent<T>();
        foreach (var f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.GetValue(c) != null) continue;
            // The field type must match exactly, so a field declared as Texture rather than
            // Texture2D stays null; each placeholder texture is 200 by 200.
            if (f.FieldType == typeof(Texture2D)) f.SetValue(c, new Texture2D(200, 200) { name = f.Name });
            if (f.FieldType == typeof(AudioClip)) f.SetValue(c, new AudioClip { name = f.Name });
            if (f.FieldType == typeof(Material)) f.SetValue(c, new Material(f.Name));
        }
        return c;
    }

    /// <summary>A car model, drawn with a blank material named after it.</summary>
    static GameObject Model(string name, GameObject parent = null)
    {
        var model = Make(name, parent: parent);
        Add<Renderer>(model).material = new Material(name);
        return model;
    }

    static void Box(GameObject g, Vector3 size, bool trigger = false)
    {
        var box = g.AddComponent<Collider>();
        box.size = size;
        box.isTrigger = trigger;
    }

    static void Light()
    {
        Add<Light>(Make("Directional light")).shadows = LightShadows.Soft;
    }

    static GameObject MainCamera()
    {
        // The MainCamera tag is what Camera.main looks for; in a level, CarController reaches
        // GUI_ingame through it.
        var cam = Make("Main Camera", "MainCamera");
        Add<Camera>(cam);
        Add<AudioSource>(cam);
        return cam;
    }

    static void Title()
    {
        Add<GUI_titlescreen>(MainCamera());
        var settings = Make("Settings", "Settings");
        Add<Settings>(settings);
        Add<Purchases>(settings);
        Add<coinscomp>(Make("Coins", "Coins"));
        Add<LeaderBoards>(Make("LeaderBoards", "LeaderBoards"));
        Add<AdTimer>(Make("AdTimer", "AdTimer"));
        Add<GoogleMobileAdsScript>(Make("AdMob", "AdMob"));
        var musicObject = Make("Music");
        var source = Add<AudioSource>(musicObject);
        source.clip = Add<music>(musicObject).titlemusic;
        Add<LoadingScreen>(Make("LoadingScreen"));
        Light();
    }

    /// <summary>A straight track along z: the start line 3 m ahead, the finish 60 m, all inside the level limit
    /// and no wider, so a car that has left the limit can reach neither line.</summary>
    static void Level()
    {
        Add<GUI_ingame>(MainCamera());
        var player = Make("Player", "Player");
        Add<Rigidbody>(player);
        Add<CarController>(player);
        var setup = Add<CarSetup>(player);
        for (int i = 1; i <= 3; i++)
        {
            var model = Model("car0" + i, player);
            model.SetActive(false);
            setup.CarModels.Add(model);
        }
        // The chassis box, 2 m wide and 4 m long, sits 1 m up and spans z -2 to 2 with the player
        // at the origin; chassis and wheels all resolve to the player's Rigidbody as their root,
        // so they are never tested against one another.
        Box(Make("Chassis", "PlayerChassis", player, new Vector3(0, 1, 0)), new Vector3(2, 1, 4));
        // Each wheel gets its own Rigidbody, which CarController spins, and a WheelInfo, by which
        // CarController tells wheels from the player's other children.
        foreach (var (name, x, z) in new[] { ("WheelFL", -1, 1.5f), ("WheelFR", 1, 1.5f), ("WheelRL", -1, -1.5f), ("WheelRR", 1, -1.5f) })
        {
            var wheel = Make(name, parent: player, at: new Vector3(x, 0.3f, z));
            Add<Rigidbody>(wheel);
            Box(wheel, new Vector3(0.4f, 0.7f, 0.7f));
            Add<WheelInfo>(wheel);
        }
        // The terrain spans x -20 to 20, y -1 to 0 and z -30 to 390; wheel boxes, centred 0.3 m up
        // and 0.7 m tall, reach down to -0.05 and so overlap it, while the chassis, 0.5 to 1.5 m
        // up, stays clear.
        Box(Make("Terrain", at: new Vector3(0, -0.5f, 180)), new Vector3(40, 1, 420));
        // The start box spans z 2.5 to 3.5, just past the chassis front at z 2, so the car must
        // move more than 0.5 m forward before CheckStartTrigger gets OnTriggerEnter.
        var start = Make("StartLine", at: new Vector3(0, 1, 3));
        Box(start, new Vector3(30, 4, 1), true);
        Add<CheckStartTrigger>(start);
        var finish = Make("FinishLine", at: new Vector3(0, 1, 60));
        Box(finish, new Vector3(30, 4, 1), true);
        Add<CheckFinishTrigger>(finish);
        var limit = Make("LevelLimit", at: new Vector3(0, 1, 180));
        // The limit box spans x -15 to 15, y -4 to 6 and z -20 to 380; the car starts inside it,
        // so the first physics step sends OnTriggerEnter, and crossing any side later sends
        // OnTriggerExit.
        Box(limit, new Vector3(30, 10, 400), true);
        Add<CheckLevelLimit>(limit);
        Light();
    }

    /// <summary>
    /// Item i is named child plus i in two digits and sits at x = step times i, with a camera 2 m
    /// above and 5 m behind it; with step 20, Level01 is at x 20 and Level24 at x 480.
    /// </summary>
    static GameObject Row(string name, int count, string child, string camera, float step)
    {
        var row = Make(name);
        for (int i = 1; i <= count; i++)
        {
            var item = Make(child + i.ToString("00"), parent: row, at: new Vector3(step * i, 0, 0));
            Add<Camera>(Make(camera, parent: item, at: new Vector3(0, 2, -5)));
            if (name == "Levels") Add<TextMesh>(Make("TimeText", parent: item));
        }
        return row;
    }

    static void Garage()
    {
        Add<playerstats>(Make("PlayerStats", "PlayerStats"));
        Add<Unibillmanage>(Make("Unibill", "Unibill"));
        Add<Camera>(Make("CameraMain", at: new Vector3(0, 3, -10)));
        var cam = MainCamera();
        var gui = Add<GUI_garage>(cam);
        gui.gtext = Add<GUIText>(cam);
        gui.Levels = Row("Levels", 24, "Level", "LevelCamera", 20);
        gui.Cars = Row("Cars", 3, "Car", "CarCamera", 8);
        gui.Controls = Row("Controls", 4, "Control", "ControlsCam", 8);
        for (int i = 1; i <= 3; i++) gui.CarModels.Add(Model("carmodel0" + i));
        gui.carplacard02 = Make("carplacard02");
        gui.carplacard03 = Make("carplacard03");
        Add<Renderer>(gui.carplacard02);
        Add<Renderer>(gui.carplacard03);
        // Buttons that share a corner are set apart by their borders (reference pixels).
        gui.garageButtonBorder = 200;
        gui.carButtonBorder = 200;
        gui.steerButtonBorder = 400;
        gui.leaderboardsButtonBorder = 600;
        gui.getcoinsButtonBorder = 800;
        gui.buyButtonBorder = 200;
        gui.coinButtonBorder = 400;
        gui.soundButtonBorder = 0;
        gui.musicButtonBorder = 200;
        gui.shadowButtonBorder = 400;
        Light();
    }

    static void TestScene()
    {
        var swipe = Add<SwipeControl>(Make("SwipeControl"));
        swipe.guiSwipe = Add<GUIText>(Make("guiSwipe"));
        swipe.guiState = Add<GUIText>(Make("guiState"));
        swipe.guiSubst = Add<GUIText>(Make("guiSubst"));
        swipe.guiStartXY = Add<GUIText>(Make("guiStartXY"));
        swipe.guiEndXY = Add<GUIText>(Make("guiEndXY"));
        Add<InGameGUI>(Make("InGameGUI"));
        Add<loader>(Make("loader"));
    }
}
