// The program's start: the engine's host part. It builds the objects that the scripts look up, in
// place of a scene file, runs frames, hands on typed input and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Stands in for the engine's host: it builds the scene in code, runs frames and turns typed
/// commands into input or events, printing a text picture of the screen after each.
/// </summary>
public static class Host {
    /// <summary>
    /// The first argument "android" selects the Android platform and any other start selects
    /// LinuxPlayer; commands are then read one line at a time until input ends or a script asks to
    /// quit.
    /// </summary>
    public static void Main(string[] args) {
        Start(args.Length > 0 && args[0] == "android" ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer);
        Console.Write(Screen());
        string line;
        // The quit flag is tested before ReadLine, so no further line is read once a script has
        // quit, and the screen is not printed after that last command.
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null) {
            Do(line);
            if (!Engine.quitRequested) Console.Write(Screen());
        }
    }

    /// <summary>
    /// Starts the game afresh on this platform: the scene is built and its first frame run.
    /// </summary>
    public static void Start(RuntimePlatform platform) {
        // The invariant culture makes float.Parse read "0.5" as one half whatever the system
        // locale, and makes the printed numbers use a point as the decimal separator.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Reset comes first, so calling Start again destroys the previous scene instead of
        // building a second copy beside it.
        Engine.Reset();
        // The platform is set before the first Frame, because that frame is where the scene's
        // scripts get Awake and Start.
        Application.platform = platform;
        BuildScene();
        Engine.Frame();
    }

    /// <summary>
    /// Runs one typed command; an unknown command or name says so and changes nothing.
    /// </summary>
    public static void Do(string line) {
        // Empty entries are dropped, so "click  Pause" with two spaces gives the words "click" and
        // "Pause", and a blank line does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try {
            switch (words[0]) {
                case "click":
                    GameObject button = Named(words[1]);
                    // A button counts as clickable only if it is active and its position lies
                    // within the camera's view, so a screen parked at (999, 999) cannot be
                    // clicked.
                    if (!InView(button)) throw new ArgumentException(words[1] + " is not on the screen");
                    Engine.Send(button, "OnMouseDown");
                    break;
                case "keys":
                    // This replaces the whole set of held keys, with names matched without regard
                    // to case; "keys q" holds Q, and "keys" alone releases every key.
                    Input.SetKeys(words.Skip(1).Select(k => Enum.Parse<KeyCode>(k, true)).ToArray());
                    break;
                case "fire":
                    // Fire1 reads as pressed only until the end of the next frame, because
                    // Input.EndFrame clears it.
                    Input.Fire();
                    break;
                case "touch":
                    // Touch coordinates are fractions of the screen: on 1280 by 720, "touch 0.1
                    // 0.15" places one touch at (128, 108).
                    float[] at = words.Skip(1).Select(float.Parse).ToArray();
                    // The pair count is at.Length / 2 in integer division, so a trailing unpaired
                    // number is ignored and "touch" with no numbers clears all touches.
                    Input.SetTouches(Enumerable.Range(0, at.Length / 2)
                        .Select(i => new Vector2(at[2 * i] * UnityEngine.Screen.width, at[2 * i + 1] * UnityEngine.Screen.height)).ToArray());
                    break;
                case "frames":
                    // A count of zero or less runs no frame, and the loop stops early once a
                    // script has quit.
                    for (int n = int.Parse(words[1]); n > 0 && !Engine.quitRequested; n--) Engine.Frame();
                    break;
                case "enter":
                case "stay":
                case "hit":
                    // The second word may match several objects by name, or else a tag, and each
                    // one receives the event; the third word is the single object on the other
                    // side.
                    Meet(words[0], All(words[1]), Named(words[2]));
                    break;
                case "move":
                    // The numbers are parsed before anything is assigned, so a bad number leaves
                    // the object where it was; z is always 0.
                    Vector3 position = new Vector3(float.Parse(words[2]), float.Parse(words[3]));
                    // The position is a world position: the Transform setter subtracts the
                    // parent's position to get the local one.
                    Named(words[1]).transform.position = position;
                    break;
                default:
                    throw new ArgumentException("unknown command: " + words[0]);
            }
        } catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException) {
            Console.WriteLine(e.Message);
        }
    }

    static void Meet(string how, GameObject[] who, GameObject what) {
        // This takes the first enabled collider in depth-first order, starting with what's own
        // components. A player root has no collider, so "hit Ball Player" uses the Torso's
        // BoxCollider2D.
        Collider2D other = what.transform.GetComponentsInChildren<Collider2D>().FirstOrDefault(c => c.enabled);
        if (other == null) throw new ArgumentException(what.name + " has no collider on");
        foreach (GameObject go in who) {
            if (how == "enter") Engine.Send(go, "OnTriggerEnter2D", other);
            if (how == "stay") Engine.Send(go, "OnTriggerStay2D", other);
            // The ignore test pairs other with go's own first collider, and IgnoreCollision stores
            // both orders. A go with no collider passes null, which matches no ignored pair unless
            // null itself was stored, so the hit is sent.
            if (how == "hit" && !Physics2D.GetIgnoreCollision(go.GetComponent<Collider2D>(), other)) {
                // The collision carries only the transform of the named root object, not the
                // transform of the part whose collider was chosen.
                Engine.Send(go, "OnCollisionEnter2D", new Collision2D { transform = what.transform });
            }
        }
    }

    /// <summary>
    /// The objects named so, or else those tagged so.
    /// </summary>
    static GameObject[] All(string name) {
        // Only active scene objects are searched. Instantiated players are named "Player(Clone)",
        // so "Player" matches no name and falls through to the Player tag, which finds every
        // active player.
        GameObject[] found = Engine.Objects.Where(go => go.name == name).ToArray();
        if (found.Length == 0) found = GameObject.FindGameObjectsWithTag(name);
        if (found.Length == 0) throw new ArgumentException("unknown name: " + name);
        return found;
    }

    /// <summary>
    /// The first match is taken in scene order, which is creation order.
    /// </summary>
    static GameObject Named(string name) => All(name)[0];

    static bool InView(GameObject go) {
        Plane[] planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
        Vector3 offset = go.transform.position - Camera.main.transform.position;
        // planes[0] holds half the view width and planes[2] half the height. With the camera at
        // the origin, size 5 and a 1280 by 720 screen, that is about 8.89 by 5, so quit at (-7.5,
        // 4) is in view and Level at (999, 999) is not.
        return go.activeInHierarchy && Math.Abs(offset.x) <= planes[0].distance && Math.Abs(offset.y) <= planes[2].distance;
    }

    /// <summary>
    /// Each active object contributes at most its first component of type T; components on children
    /// are reached through the children's own objects.
    /// </summary>
    static IEnumerable<T> All<T>() where T : Component => Engine.Objects.Select(go => go.GetComponent<T>()).Where(c => c != null);

    static string Show(Vector2 v) => $"({v.x:0.00}, {v.y:0.00})";

    /// <summary>
    /// This reads the hinge motor speed of the named leg child of the player.
    /// </summary>
    static float Motor(GameObject player, string leg) => player.transform.FindChild(leg).GetComponent<HingeJoint2D>().motor.motorSpeed;

    /// <summary>
    /// The screen in text: time, the screens in view, texts, sprites outside the players, the
    /// players and what GUI drew.
    /// </summary>
    public static string Screen() {
        StringBuilder s = new StringBuilder();
        s.AppendLine($"time {Time.time:0.00} scale {Time.timeScale}");
        // Only these five root objects are checked, and each is listed when its position falls
        // inside the view.
        s.AppendLine("in view: " + string.Join(" ", new[] { "MainMenu", "SettingsMenu", "Level", "UIStuff", "rematch" }.Where(n => InView(GameObject.Find(n)))));
        // Texts that are empty are skipped even when they are in view.
        foreach (TextMesh text in All<TextMesh>().Where(t => t.text != string.Empty && InView(t.gameObject))) {
            s.AppendLine($"text {text.gameObject.name}: {text.text}");
        }
        foreach (SpriteRenderer sprite in All<SpriteRenderer>().Where(r => r.enabled && InView(r.gameObject))) {
            Transform parent = sprite.transform.parent;
            // Each sprite is printed with its parent's name, as in "chechbox1/check". Sprites
            // whose grandparent is tagged Player are left out because the player lines below
            // report players.
            if (parent.parent == null || parent.parent.gameObject.tag != "Player") s.AppendLine($"sprite {parent.gameObject.name}/{sprite.gameObject.name}");
        }
        // The prefab has been taken out of the scene, so only instantiated players are listed
        // here.
        foreach (GameObject player in GameObject.FindGameObjectsWithTag("Player")) {
            s.AppendLine($"player {(player.GetComponent<MyPlayer>().isLeft ? "left" : "right")} at {Show(player.transform.position)}"
                + $" velocity {Show(player.GetComponent<Rigidbody2D>().velocity)} legs {Motor(player, "LegBack")} {Motor(player, "LegFront")}");
        }
        // GUI.drawn is cleared at the start of every Frame, so this lists what OnGUI drew in the
        // last frame, rounded to whole pixels; the rectangle's height is not printed.
        foreach ((Rect rect, Texture image) in GUI.drawn) {
            s.AppendLine($"GUI {image.name} at {rect.x:0} {rect.y:0} size {rect.width:0}");
        }
        return s.ToString();
    }

    /// <summary>
    /// The x and y values are relative to the parent; the GameObject constructor adds the object to
    /// the scene.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f, string tag = "Untagged") {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    /// <summary>
    /// This gives an empty asset that carries only a name; it is not a GameObject, so it never
    /// enters the scene.
    /// </summary>
    static T Asset<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    /// <summary>
    /// The objects and values a scene would give the scripts: the menus, the level, the game's UI
    /// and the player prefab. Screens that the scripts do not move at start lie out of view.
    /// </summary>
    static void BuildScene() {
        // The MainCamera tag is what Camera.main looks up. The camera stays at the origin, which
        // fixes the view that InView tests.
        Make("Main Camera", tag: "MainCamera").AddComponent<Camera>();
        GameController gameController = Make("GameController", tag: "GameController").AddComponent<GameController>();
        // BuildPlayer removes the player hierarchy from the scene before GameController receives
        // it.
        gameController.playerPrefab = BuildPlayer();
        gameController.backGround = Asset<Texture2D>("background");
        gameController.backGroundSnow = Asset<Texture2D>("backgroundSnow");
        Make("AdsGameObject").AddComponent<AdsGameObject>();

        GameObject menu = Make("MainMenu");
        foreach (string name in new[] { "1plrs", "2plrs", "settings", "facebook", "android", "iphone", "ButtonCleanSheet", "ButtonLeaderboard" }) {
            Make(name, menu).AddComponent<ButtonHandler>();
        }
        GameObject authenticating = Make("AuthenticatingText", menu, 0f, -3f);
        authenticating.AddComponent<TextMesh>();
        Make("New Text", authenticating).AddComponent<TextMesh>();

        GameObject settings = Make("SettingsMenu");
        for (int i = 1; i <= 3; i++) {
            // Using y = 2 - i places the three checkboxes at y = 1, 0 and -1 within the settings
            // menu.
            GameObject checkbox = Make("chechbox" + i, settings, 0f, 2 - i);
            checkbox.AddComponent<ButtonHandler>();
            Make("check", checkbox).AddComponent<SpriteRenderer>();
        }
        Make("close", settings, 0f, -2f).AddComponent<ButtonHandler>();

        // Level starts at (999, 999), far outside the roughly 8.89 by 5 half-view, so neither it
        // nor its children are shown or clickable until they are moved.
        GameObject level = Make("Level", null, 999f, 999f);
        GameObject ball = Make("Ball", level);
        Ball ballScript = ball.AddComponent<Ball>();
        ballScript.whis = Asset<AudioClip>("whistle");
        ballScript.kick = Asset<AudioClip>("kick");
        ball.AddComponent<AudioSource>();
        ball.AddComponent<Rigidbody2D>();
        foreach (string name in new[] { "NormalBall", "BeachBall", "AmericanBall" }) {
            GameObject shape = Make(name, ball);
            shape.AddComponent<SpriteRenderer>();
            // Each ball shape gets one collider: AmericanBall gets a polygon collider and the
            // other two get circle colliders.
            if (name == "AmericanBall") shape.AddComponent<PolygonCollider2D>(); else shape.AddComponent<CircleCollider2D>();
        }
        foreach (float side in new[] { -1f, 1f }) {
            // The nets sit at x = -8 and x = 8. Each net has a Goal and two BarBottom children,
            // one above and one below it at y = 1 and y = -1.
            GameObject net = Make(side < 0 ? "NetLeft" : "NetRight", level, 8f * side, -1.261222f, "Net");
            net.AddComponent<Net>();
            Make("Goal", net, 0f, 0f, "Goal").AddComponent<BoxCollider2D>();
            Make("BarBottom", net, 0f, 1f, "BarBottom").AddComponent<BoxCollider2D>();
            Make("BarBottom", net, 0f, -1f, "BarBottom").AddComponent<BoxCollider2D>();
        }
        Make("OutOfBounds", level, 0f, 8f, "OutOfBounds").AddComponent<BoxCollider2D>();
        Make("Ground", level, 0f, -3.5f, "Ground").AddComponent<BoxCollider2D>();
        // SlipperyGround shares the Ground tag, so a lookup by the tag "Ground" returns both
        // ground objects.
        Make("SlipperyGround", level, 0f, -3.5f, "Ground").AddComponent<BoxCollider2D>();
        Make("Light Snow", level).AddComponent<ParticleRenderer>();
        Make("Background", level).AddComponent<GUITexture>();

        GameObject ui = Make("UIStuff");
        foreach ((string name, float x, float y) in new[] {
            ("Score0", -1f, 4f), ("Score0back", -1f, 4f), ("Score1", 1f, 4f), ("Score1back", 1f, 4f), ("GameMode", 0f, 3f), ("GameModeback", 0f, 3f)
        }) {
            // Each score text and its "back" text share a position.
            Make(name, ui, x, y).AddComponent<TextMesh>();
        }
        GameObject pause = Make("Pause", ui);
        pause.AddComponent<ButtonHandler>();
        MoveFromBorder border = pause.AddComponent<MoveFromBorder>();
        border.moveFromX = 1f;
        border.moveFromY = 1f;
        Make("quit", ui, -7.5f, 4f).AddComponent<ButtonHandler>();
        Make("rematch", ui, 999f, 999f).AddComponent<ButtonHandler>();
        foreach ((string name, float x) in new[] { ("JumpButtonBlue", 0.1f), ("KickButtonBlue", 0.25f), ("JumpButtonRed", 0.9f), ("KickButtonRed", 0.75f) }) {
            MobileButton button = Make(name, ui).AddComponent<MobileButton>();
            // The texture name is the button name with its first letter lowered, so
            // "JumpButtonBlue" gives "jumpButtonBlue".
            button.texture = Asset<Texture2D>(char.ToLower(name[0]) + name.Substring(1));
            button.positionX = x;
            button.positionY = 0.15f;
            // A disabled behaviour gets Awake but no Start, Update or OnGUI from Frame until
            // something enables it.
            button.enabled = false;
        }
        foreach (string name in new[] { "GoalSprite", "OutOfBoundsSprite" }) {
            GameObject sprite = Make(name, ui, 0f, 1f);
            sprite.AddComponent<SpriteRenderer>();
            sprite.AddComponent<Zoomer>();
        }
    }

    /// <summary>
    /// The player prefab, an asset kept out of the scene: a ragdoll of six parts with colliders,
    /// hinged legs and the sprites that GameController colours.
    /// </summary>
    static GameObject BuildPlayer() {
        GameObject player = Make("Player", tag: "Player");
        player.AddComponent<MyPlayer>();
        player.AddComponent<Rigidbody2D>();
        (string, string[])[] parts = {
            ("Torso", new[] { "Torso", "Neck" }), ("ArmFront", new[] { "ArmFront", "SleeveFront" }), ("ArmBack", new[] { "ArmBack", "SleeveBack" }),
            ("Head", new[] { "Head", "Hair" }), ("LegFront", new[] { "KneeFront", "SockFront", "ShortsFront" }),
            ("LegBack", new[] { "KneeBack", "SockBack", "ShortsBack" })
        };
        foreach ((string name, string[] sprites) in parts) {
            GameObject part = Make(name, player);
            // The Head gets a circle collider and every other part a box collider; LegBack gets a
            // circle collider as well. Only the two legs get the HingeJoint2D that Motor reads.
            if (name == "Head") part.AddComponent<CircleCollider2D>(); else part.AddComponent<BoxCollider2D>();
            if (name == "LegBack") part.AddComponent<CircleCollider2D>();
            if (name.StartsWith("Leg")) part.AddComponent<HingeJoint2D>();
            foreach (string sprite in sprites) Make(sprite, part).AddComponent<SpriteRenderer>();
        }
        // Removing the hierarchy from the scene keeps the prefab from being awoken, updated, found
        // or shown; only copies made by Instantiate join the scene.
        Engine.MakePrefab(player);
        return player;
    }
}
