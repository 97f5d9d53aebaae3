using UnityEngine;

/// <summary>
/// The scenes and the truck prefab that the Unity editor would hold, built in code with the objects and
/// field links that the scripts read. Art and sounds are blank placeholders with a name.
/// </summary>
public static class Scenes
{
    /// <summary>The build's scenes by index: the menu, levels 1 to 12, the level select.</summary>
    public static readonly string[] levels = { "Menu", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "LevelSelect" };

    /// <summary>The object that the scene's buttons send their messages to.</summary>
    public static GameObject ui;

    /// <summary>
    /// IndexOf &gt; 0 leaves out -1 (unknown) and 0 ("Menu", handled above). Unknown names such as
    /// a loading scene build nothing and only print.
    /// </summary>
    public static void Build(string scene)
    {
        if (scene == "Menu") Menu();
        else if (scene == "LevelSelect") LevelSelect();
        else if (System.Array.IndexOf(levels, scene) > 0) Level();
        else System.Console.WriteLine("scene " + scene + " asked for: it is not part of this code");
    }

    static void Menu()
    {
        // Every scene sets ui first, because Program sends all button messages to it.
        ui = Make("MenuController", null);
        ui.AddComponent<AudioSource>();
        MenuController menu = ui.AddComponent<MenuController>();
        menu.soundText = Label("SoundLabel", null, "SOUND ON");
        menu.logo = Make("Logo", null);
        menu.logo.AddComponent<Animation>();
        menu.btnClip = Clip("ButtonClick");
        Buttons(null, "PlayButton", "SoundButton", "MoreButton");
        Make("AdManager", null).AddComponent<AdManager>();
        Make("Airpush", null).AddComponent<CallAirpush>();
    }

    static void LevelSelect()
    {
        ui = Make("LevelSelectControl", null);
        ui.AddComponent<AudioSource>();
        LevelSelectControl select = ui.AddComponent<LevelSelectControl>();
        select.btnClip = Clip("ButtonClick");
        // btnEffect has one glow per level, 12 in all. The other arrays have 11 entries, since
        // level 1 has no lock, number or unlock text: they are indexed level - 2, so level 2 is 0
        // and level 12 is 10.
        select.btnEffect = new GUITexture[12];
        select.btnComponents = new GameObject[11];
        select.levelText = new GameObject[11];
        select.unlockDisc = new UILabel[11];
        // An empty array, not null, so no category textures exist.
        select.catTextures = new GUITexture[0];
        for (int level = 1; level <= 12; level++)
        {
            Transform button = Make("Button" + level, null).transform;
            select.btnEffect[level - 1] = Texture("Effect" + level, button, "Glow");
            // Every glow starts hidden.
            select.btnEffect[level - 1].gameObject.SetActive(false);
            if (level == 1) continue;
            select.btnComponents[level - 2] = Texture("Lock" + level, button, "Lock").gameObject;
            select.levelText[level - 2] = Label("Number" + level, button, "" + level).gameObject;
            select.unlockDisc[level - 2] = Label("Unlock" + level, button, "Win the medal in level " + (level - 1) + " to unlock");
            // The unlock hint starts hidden; its lock stays active next to it.
            select.unlockDisc[level - 2].gameObject.SetActive(false);
        }
        // The label starts with the same text as the first category button's name.
        select.catText = Label("CategoryLabel", null, "Categorry_a");
        Buttons(null, "Categorry_a", "Categorry_b", "Categorry_c");
    }

    static void Level()
    {
        ui = Make("GameUI", null);
        ui.AddComponent<AudioSource>();
        Game_UI hud = ui.AddComponent<Game_UI>();
        hud.btnSound = Clip("ButtonClick");
        hud.loadingText = Make("LoadingText", null);
        // Built active so that its parts can be linked, then hidden.
        hud.loadingText.SetActive(false);
        hud.levelText = Label("LevelText", null, "");
        hud.timeText = Label("TimeText", null, "");
        hud.bestTime = Label("BestTimeText", null, "");
        hud.coinsShow = Label("CoinsText", null, "");
        hud.textMesh = Mesh("BestTimeBoard", null);
        hud.coinTextMesh = Mesh("CoinBoard", null);
        hud.soundBtn = Texture("SoundButton", null, null);
        // Index 0 is the sound-on art and index 1 is the sound-off art.
        hud.soundGfx = new Texture2D[] { new Texture2D { name = "SoundOn" }, new Texture2D { name = "SoundOff" } };
        Buttons(null, "PauseButton");
        hud.distObj = Make("DistanceMarker", null);

        hud.dialogPanel = Make("DialogPanel", null);
        hud.pauseDialog = Make("PauseDialog", hud.dialogPanel.transform);
        // Both dialogs own a RetryButton and a HomeButton. Find returns the first active one of a
        // name, so a tap reaches whichever dialog is open.
        Buttons(hud.pauseDialog.transform, "ResumeButton", "RetryButton", "HomeButton");
        hud.compDialog = Make("CompleteDialog", hud.dialogPanel.transform);
        Transform comp = hud.compDialog.transform;
        hud.compDisText = Label("CompleteText", comp, "");
        hud.compMedalText = Label("MedalText", comp, "");
        hud.finishTime = Mesh("FinishTime", comp);
        hud.medal = Texture("MedalIcon", comp, "Medal").gameObject;
        hud.nextButton = Make("NextButton", comp);
        Buttons(comp, "RetryButton", "HomeButton");
        // The dialogs are hidden only after all their children exist. Hiding DialogPanel also
        // hides both dialogs in the hierarchy.
        hud.pauseDialog.SetActive(false);
        hud.compDialog.SetActive(false);
        hud.dialogPanel.SetActive(false);

        // The truck is expected to appear here; tests read x = 10.
        hud.positionObj = Place(Make("StartPoint", null), 10f, 2f);
        GameObject camera = Make("Main Camera", null);
        camera.transform.localPosition = new Vector3(0f, 2f, -10f);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<SmoothFollow>();

        GameObject ground = Make("Terrain", null);
        // One tile spans x -100 to 400 (width 500). The tests expect neighbour columns at -600 and
        // 400.
        ground.transform.localPosition = new Vector3(-100f, 0f, -250f);
        ground.AddComponent<Terrain>().terrainData = new TerrainData { size = new Vector3(500f, 50f, 500f) };
        // The terrain follows the camera, not the truck.
        ground.AddComponent<InfiniteTerrain>().PlayerObject = camera;

        Trigger("Finish", 300f, 2f).AddComponent<LevelCleared>();
        Trigger("Coin1", 40f, 3f).AddComponent<Coin_Script>();
        Trigger("Coin2", 80f, 3f).AddComponent<Coin_Script>();
        hud.medalObj = Trigger("Medal", 200f, 4f);
        hud.medalObj.AddComponent<Coin_Script>();
        // The cave has only a collider; its effect comes from the messages the truck gets on
        // entering and leaving.
        Trigger("Cave", 150f, -5f);
        GameObject explosion = Place(Make("Explosion", null), 120f, 1f);
        explosion.AddComponent<AudioSource>().clip = Clip("ExplosionSound");
        explosion.AddComponent<ExplosionDestroy>();
        Make("AdManager", null).AddComponent<AdManager>();
    }

    /// <summary>The truck prefab "Monster1": body, two wheels on suspensions, map camera.</summary>
    public static GameObject Truck()
    {
        GameObject body = Make("Monster1", null);
        body.AddComponent<BoxCollider>();
        Vehicle2D vehicle = body.AddComponent<Vehicle2D>();
        body.rigidbody.mass = 10f;
        // The centre of mass sits half a unit below the body's origin.
        vehicle.COM = Place(Make("COM", body.transform), 0f, -0.5f).transform;
        vehicle.torque = 300f;
        vehicle.tiltPower = 60f;
        // The array order is Wheel1 (x -1.5) then Wheel2 (x 1.5).
        body.AddComponent<Vehicle2DParts>().wheels = new Wheel2D[] { Wheel(body, "Wheel1", -1.5f), Wheel(body, "Wheel2", 1.5f) };
        body.AddComponent<V2DInputController>();
        // As a child of the body it stays 40 units ahead: with the truck at x 100 it is at 140.
        GameObject map = Place(Make("MapCamera", body.transform), 40f, 10f);
        map.AddComponent<Camera>();
        map.AddComponent<MapCamera>().car = body;
        return body;
    }

    static Wheel2D Wheel(GameObject body, string name, float x)
    {
        GameObject suspension = Place(Make(name + "Suspension", body.transform), x, -0.75f);
        // The suspension is kinematic, so the physics never moves it; only scripts and its parent
        // do.
        suspension.AddComponent<Rigidbody>().isKinematic = true;
        Suspension2D spring = suspension.AddComponent<Suspension2D>();
        // The limit object is never placed, so it sits at the body's origin, 0.75 above the
        // suspension.
        spring.limitRenderer = Make(name + "Limit", body.transform).transform;
        GameObject wheel = Place(Make(name, body.transform), x, -0.75f);
        wheel.AddComponent<Rigidbody>();
        wheel.AddComponent<ConfigurableJoint>().connectedBody = suspension.rigidbody;
        wheel.AddComponent<SphereCollider>();
        wheel.AddComponent<Animation>();
        return wheel.AddComponent<Wheel2D>();
    }

    static GameObject Make(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        // A null parent leaves the object at the root.
        go.transform.parent = parent;
        return go;
    }

    static GameObject Place(GameObject go, float x, float y)
    {
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    static GameObject Trigger(string name, float x, float y)
    {
        GameObject go = Place(Make(name, null), x, y);
        go.AddComponent<BoxCollider>();
        return go;
    }

    static void Buttons(Transform parent, params string[] names)
    {
        foreach (string name in names) Make(name, parent);
    }

    static UILabel Label(string name, Transform parent, string text)
    {
        UILabel label = Make(name, parent).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    static TextMesh Mesh(string name, Transform parent)
    {
        return Make(name, parent).AddComponent<TextMesh>();
    }

    static GUITexture Texture(string name, Transform parent, string art)
    {
        GUITexture texture = Make(name, parent).AddComponent<GUITexture>();
        if (art != null) texture.texture = new Texture2D { name = art };
        return texture;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }
}
