// The engine's part that a scene file and the Levels asset would hold: builds the game's scene in code with the
// real classes, inactive, registers the Levels asset under "Levels", switches the scene on and runs the
// [RuntimeInitializeOnLoadMethod] methods. Art and sound are blank placeholders.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using FLAVOUR = Dessert.FLAVOUR;
using TOPPING = Dessert.TOPPING;

/// <summary>
/// Builds all objects under one "Scene" root. Templates sit under the inactive "Prefabs" holder,
/// and each screen is a Process child of the StateMachine object. Screen&lt;T&gt;() and Shown()
/// read the screens back through StateMachine.Instance.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Parent for every template. BuildPlay and BuildLevel put their templates under it, so Load
    /// must set this before it calls them.
    /// </summary>
    static GameObject prefabs;

    /// <summary>The orders of the ten levels: flavour, topping and count of each objective.</summary>
    static readonly (FLAVOUR flavour, TOPPING topping, int count)[][] orders =
    {
        new[] { (FLAVOUR.STRAWBERRY, TOPPING.SPRINKLES, 1) },
        new[] { (FLAVOUR.CHOCOLATE, TOPPING.NONE, 1) },
        new[] { (FLAVOUR.STRAWBERRY, TOPPING.NONE, 2) },
        new[] { (FLAVOUR.CHOCOLATE, TOPPING.SPRINKLES, 1), (FLAVOUR.STRAWBERRY, TOPPING.NONE, 1) },
        new[] { (FLAVOUR.CHOCOLATE, TOPPING.SPRINKLES, 2) },
        new[] { (FLAVOUR.STRAWBERRY, TOPPING.SPRINKLES, 1), (FLAVOUR.CHOCOLATE, TOPPING.NONE, 1) },
        new[] { (FLAVOUR.STRAWBERRY, TOPPING.SPRINKLES, 2) },
        new[] { (FLAVOUR.CHOCOLATE, TOPPING.NONE, 2) },
        new[] { (FLAVOUR.STRAWBERRY, TOPPING.NONE, 1), (FLAVOUR.CHOCOLATE, TOPPING.SPRINKLES, 1) },
        new[] { (FLAVOUR.STRAWBERRY, TOPPING.SPRINKLES, 1), (FLAVOUR.CHOCOLATE, TOPPING.SPRINKLES, 2) },
    };

    /// <summary>
    /// Each Screen call appends to ProcessList, so the list's order is Init, Title, Settings, Menu,
    /// Credits, Collectibles, Level, Play, Victory, Fail. The public Screen&lt;T&gt;() returns the
    /// first match in this order.
    /// </summary>
    public static void Load()
    {
        var scene = new GameObject("Scene");
        scene.SetActive(false);
        // Kept inactive so the templates (level cell, objective cell, donut, plate, explosion and
        // the ten level roots) never act as part of the live scene.
        prefabs = Make("Prefabs", scene, active: false);
        var machineObject = Make("StateMachine", scene);
        var machine = machineObject.AddComponent<StateMachine>();
        // Must be a fresh list before the first Screen call, which adds to it.
        machine.ProcessList = new List<Process>();
        // Each screen gets its own child of the StateMachine object with a Canvas. Its State is
        // set, and it is appended to ProcessList.
        T Screen<T>(string name, StateMachine.STATE state) where T : Process
        {
            var go = Make(name, machineObject);
            go.AddComponent<Canvas>();
            var process = go.AddComponent<T>();
            process.State = state;
            machine.ProcessList.Add(process);
            return process;
        }

        var init = Screen<StateInit>("Init", StateMachine.STATE.INIT);
        // These are private fields of StateInit, filled through Set. Names starting with "Caps" go
        // to y = 2 and the rest to the origin: "Caps1" lands at (0, 2, 0), "Logo" at (0, 0, 0).
        foreach (var field in new[] { "Logo", "Donut", "Play", "Caps1", "Caps2", "Caps3", "background", "crunch" })
        {
            Set(init, field, Make(field, init.gameObject, new Vector3(0, field.StartsWith("Caps") ? 2 : 0, 0)));
        }
        // Get reads back the object that the loop above just stored, so this has to follow it.
        Get(init, "background").AddComponent<DisplaceTop>();
        Get(init, "Play").AddComponent<PunchMe>();

        var title = Screen<StateTitle>("Title", StateMachine.STATE.TITLE);
        title.duration = 1f;
        // This AudioSource instance is handed to the menu as well.
        title.MenuSounds = Audio("MenuSounds", title.gameObject, "menu");
        foreach (var field in new[] { "TopPart", "BottomPart", "MovingPart" })
        {
            Set(title, field, Make(field, title.gameObject));
        }
        Get(title, "MovingPart").AddComponent<MoveMe>();
        Get(title, "BottomPart").AddComponent<ScaleMe>();
        Get(title, "BottomPart").AddComponent<ShakeMe>();

        var settings = Screen<StateSettings>("Settings", StateMachine.STATE.SETTINGS);
        settings.audiosource = Audio("Music", settings.gameObject, null);
        settings.musicSd = new[] { new AudioClip { name = "music0" }, new AudioClip { name = "music1" } };
        // On starts inactive and Off active.
        settings.On = Make("On", settings.gameObject, active: false);
        settings.Off = Make("Off", settings.gameObject);
        var dropdowns = Make("DropdownSample", settings.gameObject).AddComponent<DropdownSample>();
        Set(dropdowns, "text", Make("Selection", dropdowns.gameObject).AddComponent<TextMeshProUGUI>());
        Set(dropdowns, "dropdownWithoutPlaceholder", Make("Dropdown", dropdowns.gameObject).AddComponent<TMP_Dropdown>());
        var withPlaceholder = Make("DropdownPlaceholder", dropdowns.gameObject).AddComponent<TMP_Dropdown>();
        withPlaceholder.value = -1;
        Set(dropdowns, "dropdownWithPlaceholder", withPlaceholder);

        var menu = Screen<StateMenu>("Menu", StateMachine.STATE.MENU);
        menu.MenuSounds = title.MenuSounds;
        menu.title = title;
        Set(menu, "Donut", Make("MenuDonut", menu.gameObject));
        Get(menu, "Donut").AddComponent<RotateMe>();

        Screen<StateCredits>("Credits", StateMachine.STATE.CREDITS);

        // One blank 1×1 texture per SKIN name, in declaration order. The cast (StatePlay.SKIN)i
        // below pairs skins[i] with that enum only while the enum's values run 0, 1, 2 in that
        // order.
        var skins = new List<Texture2D>();
        foreach (var skin in System.Enum.GetNames(typeof(StatePlay.SKIN)))
        {
            skins.Add(new Texture2D(1, 1) { name = skin });
        }
        // A single Material instance, used by ShownCaps, the capsule's renderer and play.caps. A
        // texture set on it therefore shows on all three.
        var capsMaterial = new Material(Shader.Find("Standard")) { name = "Caps", mainTexture = skins[0] };
        var collection = Screen<StateCollection>("Collectibles", StateMachine.STATE.COLLECTIBLES);
        collection.Pannel = Make("Pannel", collection.gameObject);
        // Holds a copy of the list as an array, while BuildPlay hands StatePlay the list itself.
        collection.Skin = skins.ToArray();
        var shownCaps = Make("ShownCaps", collection.Pannel);
        shownCaps.AddComponent<Renderer>().material = capsMaterial;
        // One button per skin, all showing on the shared ShownCaps object.
        for (int i = 0; i < skins.Count; i++)
        {
            var button = Make("Skin " + skins[i].name, collection.Pannel).AddComponent<OnClicked>();
            button.capsBtn = button.gameObject.AddComponent<Button>();
            button.capsBtn.image = button.gameObject.AddComponent<Image>();
            button.capsBtn.image.color = new Color(0.5f, 0.5f, 0.5f);
            button.caps = shownCaps;
            button.Skin = (StatePlay.SKIN)i;
            button.capsTexture = skins[i];
            // Only the first two skins start unlocked. With three skins, indices 0 and 1 are
            // unlocked and 2 is locked.
            button.isUnlocked = i < 2;
        }

        var level = Screen<StateLevel>("Level", StateMachine.STATE.LEVEL);
        level.cellContent = Make("Cells", level.gameObject).transform;
        // Template for the level cells. The start later finds one under cellContent and calls its
        // OnClickPlay.
        var cell = Make("LevelCell", prefabs).AddComponent<CelluleLevel>();
        foreach (var part in new[] { "empty", "success", "star0", "star1", "star2" })
        {
            // GetField without flags finds only public instance fields, so these five must be
            // public on CelluleLevel. A missing name makes GetField return null, and SetValue then
            // throws NullReferenceException.
            typeof(CelluleLevel).GetField(part).SetValue(cell, Make(part, cell.gameObject));
        }
        cell.levelname = Make("Name", cell.gameObject).AddComponent<TextMeshProUGUI>();
        level.cellLevelPrefab = cell;

        var objectiveCell = Make("ObjectiveCell", prefabs).AddComponent<CelluleObjectif>();
        objectiveCell.textCount = Make("Count", objectiveCell.gameObject).AddComponent<TextMeshProUGUI>();
        objectiveCell.donutIm = Make("Icon", objectiveCell.gameObject).AddComponent<Image>();
        // Five sprites, named donut0 to donut4.
        objectiveCell.donutTx = new Sprite[5];
        for (int i = 0; i < 5; i++)
        {
            objectiveCell.donutTx[i] = new Sprite { name = "donut" + i };
        }

        var play = Screen<StatePlay>("Play", StateMachine.STATE.PLAY);
        // Needs the level screen, objective cell and caps material made above. It sets play.donut,
        // which the level loop below copies, so it must run before that loop.
        BuildPlay(play, level, objectiveCell, capsMaterial, skins);

        var victory = Screen<StateVictory>("Victory", StateMachine.STATE.VICTORY);
        victory.stPlay = play;
        victory.Total = Make("Total", victory.gameObject).AddComponent<TextMeshProUGUI>();
        victory.CelluleObjectivePrefab = objectiveCell;
        victory.ObjectiveContent = Make("Objectives", victory.gameObject).transform;
        foreach (var field in new[] { "Victory", "CapsBtn", "Play", "donut1", "donut2", "donut3", "donut4", "donut5", "Bill" })
        {
            // Same public-field rule as for the level cell. Each name must be a public GameObject
            // field on StateVictory.
            typeof(StateVictory).GetField(field).SetValue(victory, Make(field, victory.gameObject));
        }
        // Victory already points at play, and this closes the link the other way.
        play.VictoryScreen = victory;

        var fail = Screen<StateFail>("Fail", StateMachine.STATE.FAIL);
        fail.donut1 = Make("donut1", fail.gameObject);
        fail.donut2 = Make("donut2", fail.gameObject);
        fail.Bill = Make("Bill", fail.gameObject);

        var levels = ScriptableObject.CreateInstance<Levels>();
        levels.Level = new List<Level>();
        var explosion = Make("CookieExplosion", prefabs);
        explosion.AddComponent<ParticleSystem>();
        // One Level per entry of orders: ten levels, all sharing the single explosion template.
        for (int i = 0; i < orders.Length; i++)
        {
            levels.Level.Add(BuildLevel(i, play.donut, explosion));
        }
        // Resources.Load("Levels") finds nothing before this line, so it must come before the
        // initializers run.
        Host.Register("Levels", levels);

        scene.SetActive(true);
        // Looks through the assembly holding the game's scripts. It invokes every static method
        // marked [RuntimeInitializeOnLoadMethod], with no arguments, after the scene is switched
        // on.
        Host.RunInitializers(typeof(Levels).Assembly);
    }

    static void BuildPlay(StatePlay play, StateLevel level, CelluleObjectif objectiveCell, Material capsMaterial, List<Texture2D> skins)
    {
        var p = play.gameObject;
        play.stateLevel = level;
        play.CelluleObjectivePrefab = objectiveCell;
        play.ObjectiveContent = Make("Objectives", p).transform;
        play.Arena = Make("Arena", p).transform;
        // Same world spot as the capsule and the sling, (0, 0, -6).
        play.CapsOrigins = Make("CapsOrigin", p, new Vector3(0, 0, -6)).transform;
        play.plateOrigin = Make("PlateOrigin", p, new Vector3(8, 0, -8));
        play.plateSystem = Make("PlateSystem", p, new Vector3(8, 0, -8));
        // Three plates under PlateSystem, at world x = 8, 9 and 10.
        play.Plates = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            play.Plates[i] = Make("Plate" + i, play.plateSystem, new Vector3(8 + i, 0, -8)).transform;
        }
        // Opposite corners of a 20 × 20 area around the origin. Both spawners, at x = ±4, z = 4,
        // lie inside it.
        play.borneMin = Make("BorneMin", p, new Vector3(-10, 0, -10));
        play.borneMax = Make("BorneMax", p, new Vector3(10, 0, 10));
        play.spawner = new[] { Make("Spawner0", p, new Vector3(-4, 0, 4)), Make("Spawner1", p, new Vector3(4, 0, 4)) };
        play.platespawner = Make("PlateSpawner", p, new Vector3(8, 0, -6));
        play.groundCollider = Make("Ground", p).AddComponent<Collider>();

        var cameraObject = Make("Camera 3D", p, new Vector3(0, 20, 0));
        play.camera3D = cameraObject.AddComponent<Camera>();
        // Starts at 1 at time 0 and falls to 0 at time 1.
        cameraObject.AddComponent<Shake>().curve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));

        play.source = Audio("Music", p, "music");
        play.sfxSource = Audio("Sfx", p, null);
        play.sfxSource2 = Audio("Sfx2", p, null);
        play.bounce = new AudioClip { name = "bounce" };
        play.scoreTxt = Make("Score", p).AddComponent<TextMeshProUGUI>();
        play.ObjectiveTxt = Make("ObjectiveText", p).AddComponent<TextMeshProUGUI>();
        play.TimerText = Make("Timer", p).AddComponent<TextMeshProUGUI>();
        play.ClockFill = Make("Clock", p).AddComponent<Image>();
        play.MaxTime = 60f;
        play.stars = Make("Stars", p, active: false).AddComponent<ParticleSystem>();
        // bonusIm[i] and bonusSd[i] share an index, five of each. The images start inactive.
        play.bonusIm = new GameObject[5];
        play.bonusSd = new AudioClip[5];
        for (int i = 0; i < 5; i++)
        {
            play.bonusIm[i] = Make("Bonus" + i, p, active: false);
            play.bonusSd[i] = new AudioClip { name = "bonus" + i };
        }
        play.materialFlavour = new Material(Shader.Find("Standard")) { name = "Flavour" };
        play.psFlavour = new List<ParticleSystem> { Make("FlavourParticles", p).AddComponent<ParticleSystem>() };
        play.caps = capsMaterial;
        // The same list object made in Load, not a copy.
        play.SkinList = skins;

        // The capsule carries the collider, renderer, Caps script, sling, rigidbody and trajectory
        // line. Its tag "Caps" is what other code can test for on a hit.
        var capsule = Make("Capsule", p, new Vector3(0, 0, -6));
        capsule.tag = "Caps";
        capsule.AddComponent<Collider>();
        capsule.AddComponent<Renderer>().material = capsMaterial;
        var caps = capsule.AddComponent<Caps>();
        caps.crunchy = Make("Crunchy", p, active: false);
        caps.sticky = Make("Sticky", p, active: false);
        caps.sfxSource = Audio("CapsVoice", capsule, null);
        caps.sfxSource2 = Audio("CapsSfx", capsule, null);
        caps.crunchySFX = new AudioClip { name = "crunchy" };
        caps.stickySFX = new AudioClip { name = "sticky" };
        caps.boom = new AudioClip { name = "boom" };
        caps.stick = new AudioClip { name = "stick" };
        // Shares one clip object with StatePlay.
        caps.bounce = play.bounce;
        var sling = capsule.AddComponent<SlingShot>();
        // The sling drives this capsule's own rigidbody and reads the camera made above.
        sling.rb = capsule.AddComponent<Rigidbody>();
        sling.cam = play.camera3D;
        sling.sling = Make("Sling", p, new Vector3(0, 0, -6));
        sling.minPower = new Vector3(-3, 0, 0);
        sling.maxPower = new Vector3(3, 0, 5);
        sling.tl = capsule.AddComponent<TrajectoryLine>();
        play.capsule = capsule;

        // Template for every level's donuts, tagged "Donut". Its Sprinkles child starts inactive.
        var donut = Make("Donut", prefabs);
        donut.tag = "Donut";
        donut.AddComponent<Rigidbody>();
        donut.AddComponent<Collider>();
        var script = donut.AddComponent<Donut>();
        script.donut = Make("Mesh", donut);
        script.donut.AddComponent<Renderer>().material = new Material(Shader.Find("Standard")) { name = "Donut" };
        script.sprinkles = Make("Sprinkles", donut, active: false);
        script.zoneNappage = Make("Nappage", donut);
        script.zoneConfettis = Make("Confettis", donut);
        script.confettis = Make("ConfettisParticles", donut).AddComponent<ParticleSystem>();
        script.completed = Make("Completed", donut).AddComponent<ParticleSystem>();
        script.explosion = Make("Explosion", donut).AddComponent<ParticleSystem>();
        play.donut = donut;
        play.plate = Make("Plate", prefabs);
    }

    /// <summary>Three donuts and the arena's dressing: coulis zones, sprinkles, a launch pad, a cookie and a pie.</summary>
    static Level BuildLevel(int index, GameObject donut, GameObject explosion)
    {
        // Each level gets its own root under Prefabs, named by index, for example "Level 0".
        var root = Make("Level " + index, prefabs);
        for (int i = 0; i < 3; i++)
        {
            // Instantiate copies the donut template under this level's root. The copies sit at
            // local x = -3, 0 and 3.
            var copy = Object.Instantiate(donut, root.transform);
            copy.name = "Donut " + i;
            copy.transform.localPosition = new Vector3(i * 3 - 3, 0, 2);
        }
        // Strawberry coulis on the left (x = -6), chocolate on the right (x = 6), each with its
        // own tag.
        Zone(Prop(root, "Coulis", "coulis", new Vector3(-6, 0, 0)), FLAVOUR.STRAWBERRY);
        Zone(Prop(root, "CoulisChoco", "coulisChoco", new Vector3(6, 0, 0)), FLAVOUR.CHOCOLATE);
        Prop(root, "Pepite", "pepite", new Vector3(0, 0, 6));
        Prop(root, "LaunchPad", "LaunchPad", new Vector3(-6, 0, 6));
        var bomb = Prop(root, "Cookie", "Cookie", new Vector3(0, 0, 4)).AddComponent<CookieBomb>();
        bomb.explosion = explosion;
        bomb.explosionforce = 10f;
        bomb.radius = 5f;
        var pie = Prop(root, "Pie", "Pie", new Vector3(6, 0, 6));
        pie.AddComponent<PieSticky>().cream = Make("Cream", pie);

        var level = new Level { LevelPrefab = root, ObjectiveList = new List<Level.Objective>() };
        // index must be below orders.Length, or this throws IndexOutOfRangeException. Index 3, for
        // example, gives two objectives: one chocolate with sprinkles and one strawberry without
        // topping.
        foreach (var order in orders[index])
        {
            var dessert = new Dessert { Type = Dessert.TYPE.DONUT, Flavour = order.flavour, Topping = order.topping };
            level.ObjectiveList.Add(new Level.Objective { Dessert = dessert, Count = order.count });
        }
        return level;
    }

    /// <summary>
    /// Every prop gets a tag and a Collider, placed at a world position under the level's root.
    /// </summary>
    static GameObject Prop(GameObject root, string name, string tag, Vector3 position)
    {
        var go = Make(name, root, position);
        go.tag = tag;
        go.AddComponent<Collider>();
        return go;
    }

    static void Zone(GameObject go, FLAVOUR flavour)
    {
        go.AddComponent<Renderer>();
        var zone = go.AddComponent<FlavourZone>();
        zone.dessert.Flavour = flavour;
        // The material is named after the zone's object, "Coulis" or "CoulisChoco".
        zone.material = new Material(Shader.Find("Standard")) { name = go.name };
    }

    static AudioSource Audio(string name, GameObject parent, string clip)
    {
        var source = Make(name, parent).AddComponent<AudioSource>();
        // A null name leaves the source without a clip. Otherwise it gets a blank clip with that
        // name.
        source.clip = clip == null ? null : new AudioClip { name = clip };
        return source;
    }

    /// <summary>
    /// Returns the earliest screen in ProcessList order whose type is T or derives from it. First
    /// throws InvalidOperationException if there is none.
    /// </summary>
    public static T Screen<T>() where T : Process => StateMachine.Instance.ProcessList.OfType<T>().First();

    /// <summary>The states of the screens that show.</summary>
    public static StateMachine.STATE[] Shown()
    {
        // Tests activeSelf, so a screen counts as shown by its own flag even when a parent is
        // inactive. The states come out in ProcessList order.
        return StateMachine.Instance.ProcessList.Where(p => p.gameObject.activeSelf).Select(p => p.State).ToArray();
    }

    /// <summary>
    /// The parent is set first and the world position after, so the given vector is the world spot
    /// whatever the parent's place.
    /// </summary>
    static GameObject Make(string name, GameObject parent, Vector3 position = default, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.position = position;
        go.SetActive(active);
        return go;
    }

    /// <summary>Fills a private [SerializeField] field, as the engine does when it loads a scene.</summary>
    static void Set(object target, string field, object value)
    {
        // Finds only non-public instance fields declared on the runtime type itself, not a private
        // one from a base class. An unknown name gives null and a NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    static GameObject Get(object target, string field)
    {
        // Throws InvalidCastException if the field holds anything other than a GameObject.
        return (GameObject)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }
}
