/*
 * The engine's part, in place of the Unity editor and player: it builds the game's four scenes in
 * code as their scene files would hold them, runs the frames, and turns typed lines into taps and
 * drags. Clips and effects are blank placeholders.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each simulated frame advances the clock by 1/30 s. A "wait 1" therefore runs about 30 frames,
/// and a single tap, drag or release takes one.
/// </summary>
public static class Example
{
    public const float FrameTime = 1 / 30f;
    /// <summary>
    /// These are made once, outside any scene build, so Engine.Created puts them in no scene and
    /// they stay out of the frame loop themselves. A null MasterPrefab also tells Start that it has
    /// never run.
    /// </summary>
    public static GameObject MasterPrefab, BossPrefab;
    static GameObject bloodFx, deathFx, cancelPrefab, deathPrefab, tipPrefab;
    /// <summary>
    /// This holds the objects with a drag in progress. The first drag on an object adds it and
    /// sends OnBeginDrag, and release removes it and sends OnEndDrag.
    /// </summary>
    static readonly HashSet<GameObject> held = new HashSet<GameObject>();
    /// <summary>
    /// Set when Application.Quit raises quitting; it ends the input loop in Main and cuts short a
    /// running wait.
    /// </summary>
    static bool quit;

    public static void Main()
    {
        Start();
        string line;
        while (!quit && (line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>Makes the assets and the scenes once, then loads scene 0.</summary>
    public static void Start()
    {
        // On the first run the assets and the four scenes are made once. The scenes take build
        // indices 0 to 3 in the order they are added, so index 0 is HealthGameAdvice. Later calls
        // only reset and reload.
        if (MasterPrefab == null)
        {
            MakeAssets();
            Engine.AddScene("HealthGameAdvice", () => Add<HealthGameAdvice>(Make("HealthGameAdvice")));
            Engine.AddScene("Start", BuildStart);
            Engine.AddScene("Game", BuildGame);
            Engine.AddScene("Store", BuildStore);
            // Subscribed only on the first run, so repeated Start calls add no extra handlers.
            Application.quitting += () => quit = true;
        }
        quit = false;
        // Forgets drags from an earlier run, so the next drag on an object starts with OnBeginDrag
        // again.
        held.Clear();
        SceneManager.LoadScene(0);
        // One frame lets the requested load build scene 0 and start its scripts before the first
        // typed line is read.
        Engine.Frame(FrameTime);
    }

    static void MakeAssets()
    {
        bloodFx = Make("BloodEffect");
        // Tagged so that Look lists every copy of the effects, since Look prints each object whose
        // tag is not Untagged.
        bloodFx.tag = "effect";
        deathFx = Make("DeathEffect");
        deathFx.tag = "effect";
        cancelPrefab = Make("CancelCanvas");
        Add<CancelCanvas>(cancelPrefab);
        Add<Text>(cancelPrefab);
        deathPrefab = Make("DeathCanvas");
        Add<DeathCanvas>(deathPrefab, "scoreText", Label("ScoreText", deathPrefab), "maxScoreText", Label("MaxScoreText", deathPrefab), "coinText", Label("CoinText", deathPrefab));
        tipPrefab = Make("TipCanvas");
        Add<TipCanvas>(tipPrefab, "tip", Label("Tip", tipPrefab));
        MasterPrefab = Enemy("Master", "master", 1);
        Add<Master>(MasterPrefab, "damageBloodFbx", bloodFx, "deathBloodFbx", deathFx, "hurt", Clip("hurt"), "attack", Clip("bite"));
        BossPrefab = Enemy("Boss", "boss", 2);
        Add<Animator>(BossPrefab);
        Add<Boss>(BossPrefab, "damageBloodFbx", bloodFx, "deathBloodFbx", deathFx, "hurt", Clip("roar"), "attack", Clip("smash"));
    }

    static GameObject Enemy(string name, string tag, float scale)
    {
        var go = Make(name);
        go.tag = tag;
        // The box's bottom sits at the object's position. For scale 2 the center is 2 up and the
        // height 4, so it spans y 0 to 4. As a trigger it reports overlaps with the player's solid
        // controller.
        Add<Collider>(go, "isTrigger", true, "center", new Vector3(0, scale, 0), "size", new Vector3(scale, 2 * scale, scale));
        Add<NavMeshAgent>(go);
        Add<AudioSource>(go);
        return go;
    }

    static void BuildStart()
    {
        var music = Make("Music");
        Add<AudioSource>(music);
        Add<BgGameObj>(music);
        Add<StartUiEvent>(Make("StartCanvas"), "quitCanvas", cancelPrefab);
    }

    static void BuildGame()
    {
        // A solid 400 by 400 slab whose top face is at y 0 (center -0.5, height 1), which
        // CharacterController.Move keeps the player from sinking through.
        Add<Collider>(Make("Terrain"), "center", new Vector3(0, -0.5f, 0), "size", new Vector3(400, 1, 400));
        var player = Make("Player");
        player.tag = "Player";
        // Spans y 0 to 2 above the player's position. It is not a trigger, so trigger messages
        // with it come only from pairs that include a trigger collider, such as the enemies.
        Add<CharacterController>(player, "center", new Vector3(0, 1, 0), "size", new Vector3(1, 2, 1));
        Add<Animator>(player);
        Add<Actions>(player);
        Add<Player>(player);
        Add<AudioSource>(player);
        // Weapon 0 is the gun before any weapon is chosen; 1 the gun, 2 the double gun, 3 the sniper.
        Add<Attack>(player, "attackDistance", new[] { 50, 50, 60, 300 }, "attackDmage", new[] { 20, 20, 35, 100 },
            "attacClip", new[] { Clip("gun"), Clip("gun"), Clip("doubleGun"), Clip("sniper") });
        var camera = Make("Camera", player);
        camera.tag = "MainCamera";
        // A child of the player at eye height, so its world position and facing follow the
        // player's rotation through Transform.position and rotation.
        camera.transform.localPosition = new Vector3(0, 1.6f, 0);
        Add<Camera>(camera);
        Add<ICamera>(camera);
        var spawner = Make("Spawner");
        spawner.transform.position = new Vector3(0, 0, 20);
        Add<MasterIniter>(spawner, "master", MasterPrefab, "boss", BossPrefab, "range", 10f);
        var canvas = Make("GameCanvas");
        var menu = Make("Menu", canvas);
        Add<Text>(menu);
        // Turned off while the scene is still being built, so this only sets activeSelf.
        // Engine.Enter later skips it, and its components get Awake only when something activates
        // it.
        menu.SetActive(false);
        Add<GameCnavas>(canvas, "deathCanvas", deathPrefab, "animObj", menu);
        // Add returns the Slider, whose gameObject then takes the Blood script.
        Add<Blood>(Add<Slider>(Make("Blood", canvas)).gameObject);
        Add<Score>(Label("Score", canvas).gameObject);
        var pad = Make("Joystick", canvas);
        Add<RectTransform>(pad, "rect", new Rect(0, 0, 200, 200));
        Add<RectTransform>(Make("Knob", pad));
        Add<Joystick>(pad);
        Add<ViewControl>(Make("ViewPad", canvas));
    }

    static void BuildStore()
    {
        var canvas = Make("StoreCanvas");
        Add<StoreCanvas>(canvas, "coinText", Label("Coin", canvas), "tipCanvas", tipPrefab,
            "buyLable1", Label("Buy1", canvas), "buyLable2", Label("Buy2", canvas), "buyLable3", Label("Buy3", canvas),
            "gradeLable1", Label("Grade1", canvas), "gradeLable2", Label("Grade2", canvas), "gradeLable3", Label("Grade3", canvas));
    }

    /// <summary>
    /// During a scene build Engine.Created records the new object in that scene; the child keeps
    /// the local position it is given.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        return go;
    }

    static Text Label(string name, GameObject parent) { return Add<Text>(Make(name, parent)); }

    /// <summary>
    /// Blank clips carry only a name, which AudioSource.PlayOneShot logs.
    /// </summary>
    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    /// <summary>Adds a component and fills its fields by name, as a scene file does.</summary>
    static T Add<T>(GameObject go, params object[] fields) where T : Component, new()
    {
        var component = go.AddComponent<T>();
        // Fields come as name, value pairs. An odd count makes fields[i + 1] run past the end. A
        // name that typeof(T) lacks makes GetField return null and SetValue throw, and private
        // fields declared in a base class of T are not found.
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
        return component;
    }

    /// <summary>The last made active object of that name.</summary>
    public static GameObject Find(string name) { return Engine.Objects.LastOrDefault(g => g.name == name); }

    /// <summary>Carries out one typed line; a tap, drag or release takes one frame.</summary>
    public static void Run(string line)
    {
        // Splits the line on spaces and drops empty words. The second word, if any, names the
        // object, looked up once for every command.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        var go = words.Length > 1 ? Find(words[1]) : null;
        switch (words[0])
        {
            // Calls the first public method named by the third word on any MonoBehaviour of the
            // object, passing the fourth word as an int when it is given.
            case "click" when go != null && words.Length > 2:
                var button = go.GetComponents<MonoBehaviour>().Select(b => (b, m: b.GetType().GetMethod(words[2]))).FirstOrDefault(p => p.m != null);
                // No script on the object has that method, so the line is reported as one that
                // can't be done.
                if (button.m == null) goto default;
                button.m.Invoke(button.b, words.Length > 3 ? new object[] { int.Parse(words[3]) } : null);
                break;
            // Only an object with an EventTrigger component can be dragged; the third and fourth
            // words are the pointer delta in x and y.
            case "drag" when go != null && go.GetComponent<EventTrigger>() != null && words.Length > 3:
                var pad = go.GetComponent<EventTrigger>();
                // HashSet.Add is true only for an object not yet held, so OnBeginDrag comes once
                // before its drags.
                if (held.Add(go)) pad.OnBeginDrag(new PointerEventData());
                pad.OnDrag(new PointerEventData { delta = new Vector2(Number(words[2]), Number(words[3])) });
                break;
            // An object that isn't held doesn't match this case and falls to default, so a stray
            // release only prints can't.
            case "release" when go != null && held.Remove(go):
                go.GetComponent<EventTrigger>().OnEndDrag(new PointerEventData());
                break;
            case "wait" when words.Length > 1:
                // Runs whole frames until the time left is at most 1e-4, which keeps float
                // rounding from adding a frame: wait 0.1 gives 3 frames. It returns afterwards, so
                // no extra frame follows.
                for (float t = Number(words[1]); t > 1e-4f && !quit; t -= FrameTime) Engine.Frame(FrameTime);
                return;
            case "look":
                Look();
                return;
            default:
                Console.WriteLine("can't: " + line);
                return;
        }
        // Click, drag and release each end with one frame, so their effects pass through Start,
        // Update and coroutines before the next line.
        Engine.Frame(FrameTime);
    }

    /// <summary>
    /// Invariant culture, so "0.5" reads the same under any system locale.
    /// </summary>
    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    static void Look()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (var go in Engine.Objects)
        {
            // Prints every active Text and Slider value, and the position and facing of each
            // tagged object, in live order.
            if (go.GetComponent<Text>() != null) Console.WriteLine("  " + go.name + ": " + go.GetComponent<Text>().text);
            if (go.GetComponent<Slider>() != null) Console.WriteLine("  " + go.name + ": " + go.GetComponent<Slider>().value);
            if (go.tag != "Untagged") Console.WriteLine("  " + go.tag + " " + go.name + " at " + go.transform.position + " facing " + go.transform.forward);
        }
    }
}
