/*
 * Plays whole games through Host commands, just as a player would: clicks, keys, touches, trigger
 * entries and frame steps. After each step it checks the scene objects, the lines the game printed
 * and the values stored in PlayerPrefs. The constructor must redirect PlayerPrefs and the console
 * before any Start runs, and Dispose undoes both. The helpers look objects up by name or tag on
 * every call, so they always see the scene that the most recent Host.Start built, even when one
 * test restarts the game.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh with its own PlayerPrefs file and plays it through the host's
/// commands, as a player would.
/// </summary>
public class GameTests : IDisposable {
    /// <summary>
    /// Static initialisers run before the first instance exists, so this holds the real console
    /// writer from before any test swaps it, and Dispose can put it back.
    /// </summary>
    static readonly TextWriter console = Console.Out;
    /// <summary>
    /// Collects every line the game prints, such as sounds, ads and opened links, from this test's
    /// constructor on; Count searches it.
    /// </summary>
    readonly StringWriter printed = new StringWriter();
    /// <summary>
    /// GetTempFileName creates an empty file and returns its path, so a test starts with no stored
    /// settings or record.
    /// </summary>
    readonly string prefs = Path.GetTempFileName();

    /// <summary>
    /// Runs before the test body, so a test may call PlayerPrefs.SetInt before Start, and the game
    /// will read that value.
    /// </summary>
    public GameTests() {
        PlayerPrefs.file = prefs;
        Console.SetOut(printed);
    }

    /// <summary>
    /// Console output is restored first, so anything printed afterwards reaches the real console
    /// and is not captured.
    /// </summary>
    public void Dispose() {
        Console.SetOut(console);
        File.Delete(prefs);
    }

    /// <summary>
    /// Calling Start a second time in one test restarts the game but keeps the same prefs file; the
    /// settings test uses this to check that values persist.
    /// </summary>
    static void Start(RuntimePlatform platform, params string[] commands) {
        Host.Start(platform);
        Do(commands);
    }

    /// <summary>
    /// Commands run strictly in order, so "frames" steps between other commands decide what the
    /// engine has processed by then.
    /// </summary>
    static void Do(params string[] commands) {
        foreach (string command in commands) Host.Do(command);
    }

    /// <summary>Team 0 scores in the right goal, team 1 in the left; then the reset is waited out.</summary>
    static void Goal(int team) => Do($"move Ball {(team == 0 ? 5 : -5)} 0", "enter Ball Goal", "frames 130");

    /// <summary>
    /// The second line of Host.Screen() names the visible parts, for example "in view: Level
    /// UIStuff rematch" at a game end.
    /// </summary>
    static string InView => Host.Screen().Split('\n')[1].Trim();
    /// <summary>
    /// Looked up again on each use, so after a restart it refers to the new controller.
    /// </summary>
    static GameController Game => GameObject.Find("GameController").GetComponent<GameController>();
    static string Text(string name) => GameObject.Find(name).GetComponent<TextMesh>().text;
    static bool Shown(string name) => GameObject.Find(name).GetComponent<SpriteRenderer>().enabled;
    /// <summary>
    /// A checkbox counts as ticked when the renderer of its "check" child is enabled; the
    /// "chechbox" names are used as the scene spells them.
    /// </summary>
    static bool Check(int box) => GameObject.Find("chechbox" + box).transform.FindChild("check").GetComponent<SpriteRenderer>().enabled;
    static readonly Vector3 Centre = new Vector3(0f, 0f);
    static Vector3 Ball => GameObject.Find("Ball").transform.position;
    static GameObject[] Players => GameObject.FindGameObjectsWithTag("Player");
    /// <summary>
    /// Team 0 is the players with isLeft true, and team 1 is the rest.
    /// </summary>
    static GameObject[] Team(int team) => Players.Where(p => p.GetComponent<MyPlayer>().isLeft == (team == 0)).ToArray();
    /// <summary>
    /// Tests read the hinge motor speed on a leg to tell kicking from resting: team 0 kicks at
    /// -1000 and rests at 500, team 1 kicks at 1000 and rests at -500.
    /// </summary>
    static float Motor(GameObject player, string leg) => player.transform.FindChild(leg).GetComponent<HingeJoint2D>().motor.motorSpeed;
    /// <summary>
    /// Vertical velocity: it is 0 when no jump happened and positive right after one.
    /// </summary>
    static float Jumped(GameObject player) => player.GetComponent<Rigidbody2D>().velocity.y;
    /// <summary>
    /// Compares whole trimmed lines, so "sound whistle" counts once per whistle and does not match
    /// a longer line that merely contains it.
    /// </summary>
    int Count(string line) => printed.ToString().Split('\n').Count(l => l.Trim() == line);

    /// <summary>
    /// With an empty prefs file, all three settings start on, and on desktop the mobile-only
    /// buttons are absent and the kick button uses its "Web" texture.
    /// </summary>
    [Fact]
    public void Start_ShowsMenu_LoadsSettingsOn_AndEscapeQuits() {
        Start(RuntimePlatform.LinuxPlayer);
        Assert.Equal("in view: MainMenu", InView);
        Assert.True(Game.settingGoalSizes && Game.settingDifferentBalls && Game.settingSpecialModes);
        Assert.Equal("", Text("AuthenticatingText") + Text("New Text"));
        Assert.IsType<GooglePlayGames.PlayGamesPlatform>(Social.Active);
        Assert.Null(GameObject.Find("ButtonCleanSheet"));
        Assert.Null(GameObject.Find("ButtonLeaderboard"));
        Assert.Equal(new Vector3(-2f, 2f), GameObject.Find("1plrs").transform.localPosition);
        Assert.Equal(new Vector3(2f, 2f), GameObject.Find("2plrs").transform.localPosition);
        Assert.Equal("kickButtonRedWeb", GameObject.Find("KickButtonRed").GetComponent<MobileButton>().texture.name);
        // One frame after Escape is needed before the quit request shows.
        Do("keys Escape", "frames 1");
        Assert.True(Engine.quitRequested);
    }

    /// <summary>
    /// On Android the store-link objects are removed, the two mobile buttons exist, and the kick
    /// button keeps its texture without the "Web" suffix.
    /// </summary>
    [Fact]
    public void Start_OnMobile_DropsStoreLinks_AndKeepsSceneButtonTextures() {
        Start(RuntimePlatform.Android);
        Assert.Null(GameObject.Find("android"));
        Assert.Null(GameObject.Find("iphone"));
        Assert.NotNull(GameObject.Find("ButtonCleanSheet"));
        Assert.NotNull(GameObject.Find("ButtonLeaderboard"));
        Assert.Equal("kickButtonRed", GameObject.Find("KickButtonRed").GetComponent<MobileButton>().texture.name);
    }

    [Fact]
    public void OnePlayer_StartsAgainstTheComputer() {
        Start(RuntimePlatform.LinuxPlayer, "click 1plrs", "frames 1");
        Assert.Equal("in view: Level UIStuff", InView);
        Assert.Equal(4, Players.Length);
        Assert.Equal(new[] { "0", "0", "0", "0" }, new[] { "Score0", "Score1", "Score0back", "Score1back" }.Select(Text));
        // A positive vertical velocity shows that the ball is launched upward at kickoff.
        Assert.True(GameObject.Find("Ball").GetComponent<Rigidbody2D>().velocity.y > 0f);
        Color Shirt(int team) => Team(team)[0].transform.FindChild("Torso").FindChild("Torso").GetComponent<SpriteRenderer>().color;
        Assert.NotEqual(Shirt(0), Shirt(1));
        // A held P kicks only for a human; the computer's presses end within 0.2 s.
        Do("keys P");
        // The |= keeps a single frame at -500 (team 1's rest speed) as proof, since the computer
        // may press again later within the 30 frames.
        bool released = false;
        for (int i = 0; i < 30; i++) {
            Do("frames 1");
            released |= Motor(Team(1)[0], "LegBack") == -500f;
        }
        Assert.True(released);
    }

    [Fact]
    public void TwoPlayers_OnDesktop_QWJumpAndKickTeam0_OPTeam1() {
        // "stay Player Ground" marks the players as grounded so Q can jump team 0; P kicks team 1,
        // giving 1000 on team 1 and the resting 500 on team 0.
        Start(RuntimePlatform.LinuxPlayer, "click 2plrs", "frames 1", "stay Player Ground", "keys Q P", "frames 1");
        Assert.All(Team(0), p => Assert.True(Jumped(p) > 0f));
        Assert.All(Team(0), p => Assert.Equal(500f, Motor(p, "LegBack")));
        Assert.All(Team(1), p => Assert.Equal(0f, Jumped(p)));
        Assert.All(Team(1), p => Assert.Equal(1000f, Motor(p, "LegBack")));
        // The desktop game draws four on-screen buttons.
        Assert.Equal(4, GUI.drawn.Count);
        MobileButton jump = GameObject.Find("JumpButtonBlue").GetComponent<MobileButton>();
        // "fire" clicks the jump button for one frame only: isClicked is true after that frame and
        // false after the next.
        Do("fire", "frames 1");
        Assert.True(jump.isClicked);
        Do("frames 1");
        Assert.False(jump.isClicked);
    }

    [Fact]
    public void TwoPlayers_OnMobile_AHeldTouchOnAButtonCountsAfterItsFirstFrame() {
        // Both touches hit team 1's buttons, but after the first frame the jump button still reads
        // unclicked; team 1 only jumps and kicks after two more frames.
        Start(RuntimePlatform.Android, "click 2plrs", "frames 1", "stay Player Ground", "touch 0.9 0.15 0.75 0.15", "frames 1");
        Assert.False(GameObject.Find("JumpButtonRed").GetComponent<MobileButton>().isClicked);
        Do("frames 2");
        Assert.All(Team(1), p => Assert.True(Jumped(p) > 0f));
        Assert.All(Team(1), p => Assert.Equal(1000f, Motor(p, "LegBack")));
        Assert.All(Team(0), p => Assert.Equal(0f, Jumped(p)));
        // A bare "touch" lifts every touch, and two frames later team 1's back leg is back at its
        // resting -500.
        Do("touch", "frames 2");
        Assert.All(Team(1), p => Assert.Equal(-500f, Motor(p, "LegBack")));
    }

    [Fact]
    public void CleanSheet_FirstGoalConcededEnds_AndTheHigherRecordIsKept() {
        // Stored as off before the start, yet all three settings read on during clean-sheet play,
        // as checked after the first two goals.
        PlayerPrefs.SetInt("settingDifferentBalls", 0);
        Start(RuntimePlatform.Android, "click ButtonCleanSheet", "frames 1");
        // In clean-sheet mode the computer plays team 1 and the human plays team 0.
        Assert.True(Game.isAI[1] && !Game.isAI[0]);
        Goal(0);
        Goal(0);
        Assert.True(Game.settingGoalSizes && Game.settingDifferentBalls && Game.settingSpecialModes);
        Assert.False(Game.isEndOfGame);
        // A goal by team 1 is the first one conceded, so the game ends at 2–1 and 2 becomes the
        // record.
        Goal(1);
        Assert.True(Game.isEndOfGame);
        Assert.Equal("in view: Level UIStuff rematch", InView);
        Assert.Equal(2, PlayerPrefs.GetInt("Record", 0));
        Do("click rematch", "frames 1");
        // The second run ends at 1–1; its 1 is lower than the stored 2, so the record stays 2.
        Goal(0);
        Goal(1);
        Assert.True(Game.isEndOfGame);
        Assert.Equal(2, PlayerPrefs.GetInt("Record", 0));
    }

    [Fact]
    public void Goal_WhistlesPulsesScoresForTheSideThatScored_ThenResets() {
        // x = -5 is the left goal, so team 1 scores, and both the front and back score texts read
        // 1 for it.
        Start(RuntimePlatform.LinuxPlayer, "click 1plrs", "frames 1", "move Ball -5 0", "enter Ball Goal");
        Assert.Equal(1, Count("sound whistle"));
        Assert.True(Shown("GoalSprite"));
        Assert.Equal(new[] { "0", "1", "0", "1" }, new[] { "Score0", "Score1", "Score0back", "Score1back" }.Select(Text));
        // The ball is still at the goal after 110 frames and back at the centre by frame 130, with
        // the whistle off, the sprite hidden and every player at y -2.5.
        Do("frames 110");
        Assert.Equal(-5f, Ball.x);
        Do("frames 20");
        Assert.Equal(Centre, Ball);
        Assert.False(Game.isWhistled);
        Assert.False(Shown("GoalSprite"));
        Assert.All(Players, p => Assert.Equal(-2.5f, p.transform.position.y));
    }

    [Fact]
    public void Goal_ASecondTriggerWhileTheWhistleIsOnCountsNothing() {
        // While the whistle is on, the second goal entry and the out-of-bounds entry change
        // neither the score nor the sound count, and no out-of-bounds sprite appears.
        Start(RuntimePlatform.LinuxPlayer, "click 1plrs", "frames 1", "move Ball 5 0", "enter Ball Goal", "enter Ball Goal", "enter Ball OutOfBounds");
        Assert.Equal("1", Text("Score0"));
        Assert.Equal(1, Count("sound whistle"));
        Assert.False(Shown("OutOfBoundsSprite"));
    }

    [Fact]
    public void Goal_FiveEndANormalGame_AndNothingResetsAfter() {
        Start(RuntimePlatform.LinuxPlayer, "click 2plrs", "frames 1");
        // Four goals do not end the game; the fifth does, and then the ball stays at -5, because
        // no reset follows the last goal.
        for (int i = 0; i < 4; i++) Goal(1);
        Assert.False(Game.isEndOfGame);
        Goal(1);
        Assert.Equal("5", Text("Score1"));
        Assert.Equal("in view: Level UIStuff rematch", InView);
        Assert.Equal(-5f, Ball.x);
    }

    [Fact]
    public void OutOfBounds_WhistlesWithoutAPoint_AndAFallenBallReturns() {
        // Out of bounds whistles and shows its sprite but adds no point; after the reset, moving
        // the ball to y -11 sends it back to the centre after one frame, with no second whistle.
        Start(RuntimePlatform.LinuxPlayer, "click 1plrs", "frames 1", "move Ball 3 7", "enter Ball OutOfBounds");
        Assert.Equal(1, Count("sound whistle"));
        Assert.True(Shown("OutOfBoundsSprite"));
        Do("frames 130");
        Assert.Equal(Centre, Ball);
        Assert.Equal("00", Text("Score0") + Text("Score1"));
        Do("move Ball 2 -11", "frames 1");
        Assert.Equal(Centre, Ball);
        Assert.Equal(1, Count("sound whistle"));
    }

    /// <summary>
    /// The first round has no mode. Each out-of-bounds reset then draws a mode whose name lists its
    /// parts joined by '+'. Each named part has to match its scene change; for example, the goal
    /// height scale is 1.5 for Huge, 0.7 for Small and 1 otherwise.
    /// </summary>
    [Fact]
    public void GameModes_FirstRoundIsPlain_ThenEachResetDrawsAModeThatTheTextNames() {
        Start(RuntimePlatform.LinuxPlayer, "click 2plrs", "frames 1");
        Assert.Equal("", Text("GameMode"));
        for (int round = 0; round < 20; round++) {
            string mode = Text("GameMode");
            Assert.Equal(mode, Text("GameModeback"));
            Assert.All(mode.Split('+', StringSplitOptions.RemoveEmptyEntries), part => Assert.Contains(part,
                new[] { "Small goals", "Huge goals", "Moving goals", "Acrobatic", "Slippery", "No Heads", "Beach ball", "American" }));
            Assert.Equal(!mode.Contains("Beach") && !mode.Contains("American"), Shown("NormalBall"));
            Assert.Equal(mode.Contains("Beach"), Shown("BeachBall"));
            Assert.Equal(mode.Contains("Beach") ? 1f : 0f, GameObject.Find("Ball").GetComponent<Rigidbody2D>().drag);
            Assert.Equal(mode.Contains("American"), GameObject.Find("AmericanBall").GetComponent<PolygonCollider2D>().enabled);
            Assert.Equal(mode.Contains("Slippery"), GameObject.Find("SlipperyGround").GetComponent<BoxCollider2D>().enabled);
            Assert.Equal(mode.Contains("Slippery"), !GameObject.Find("Ground").GetComponent<BoxCollider2D>().enabled);
            Assert.Equal(mode.Contains("Acrobatic"), Players[0].GetComponent<MyPlayer>().frontLegEnabled);
            Assert.Equal(mode.Contains("No Heads"), !Players[0].transform.FindChild("Head").GetComponent<CircleCollider2D>().enabled);
            Assert.Equal(mode.Contains("Huge") ? 1.5f : mode.Contains("Small") ? 0.7f : 1f, GameObject.Find("NetRight").transform.localScale.y);
            Assert.Equal(mode.Contains("Moving"), GameObject.Find("NetRight").GetComponent<Net>().isMoving);
            Do("enter Ball OutOfBounds", "frames 130");
        }
    }

    [Fact]
    public void GameModes_AnOptionThatIsOffGivesThePlainMode() {
        // Clicking the three checkboxes turns every option off, so all ten resets give the empty
        // mode.
        Start(RuntimePlatform.LinuxPlayer, "click settings", "click chechbox1", "click chechbox2", "click chechbox3", "click close", "click 2plrs", "frames 1");
        for (int round = 0; round < 10; round++) {
            Do("enter Ball OutOfBounds", "frames 130");
            Assert.Equal("", Text("GameMode"));
        }
    }

    /// <summary>
    /// The test forces the left net to move and records its lowest and highest y over 200 frames.
    /// The range has to reach about -1.5 and 0, with at most 1/30 past either end.
    /// </summary>
    [Fact]
    public void GameModes_MovingGoalsBounceBetweenMinusOneAndAHalfAndZero() {
        Start(RuntimePlatform.LinuxPlayer, "click 2plrs", "frames 1");
        Net net = GameObject.Find("NetLeft").GetComponent<Net>();
        net.isMoving = true;
        // The starting values are past the expected range, so the first samples replace them.
        float low = 0f, high = -2f;
        for (int i = 0; i < 200; i++) {
            Do("frames 1");
            low = Math.Min(low, net.transform.position.y);
            high = Math.Max(high, net.transform.position.y);
        }
        Assert.InRange(low, -1.5f - 1f / 30, -1.4f);
        Assert.InRange(high, -0.1f, 1f / 30);
    }

    [Fact]
    public void Settings_ACheckboxFlipsItsSettingMarkAndStoredValue_AndARestartKeepsIt() {
        // The restart in the middle reuses the same prefs file, so the stored 0 for different
        // balls survives it, and a second click stores 1 again.
        Start(RuntimePlatform.LinuxPlayer, "click settings");
        Assert.Equal("in view: SettingsMenu", InView);
        Assert.True(Check(1) && Check(2) && Check(3));
        Do("click chechbox2");
        Assert.False(Game.settingDifferentBalls);
        Assert.False(Check(2));
        // The default of 1 makes sure the assertion passes only because 0 was actually stored.
        Assert.Equal(0, PlayerPrefs.GetInt("settingDifferentBalls", 1));
        Do("click close");
        Assert.Equal("in view: MainMenu", InView);
        Start(RuntimePlatform.LinuxPlayer, "click settings");
        Assert.True(Game.settingGoalSizes && Game.settingSpecialModes);
        Assert.False(Game.settingDifferentBalls);
        Assert.False(Check(2));
        Do("click chechbox2");
        // Here the default is 0, so only a stored 1 passes.
        Assert.Equal(1, PlayerPrefs.GetInt("settingDifferentBalls", 0));
    }

    [Fact]
    public void Pause_StopsGameTimeAndTheRespawnDelay() {
        // Pause is clicked while the goal reset is pending. After 200 paused frames the ball has
        // not moved, so the paused frames did not count toward the 130-frame reset. 125 frames
        // after resuming, the ball is back at the centre.
        Start(RuntimePlatform.LinuxPlayer, "click 1plrs", "frames 1", "move Ball 5 0", "enter Ball Goal", "click Pause");
        float paused = Time.time;
        Do("frames 200");
        Assert.Equal(paused, Time.time);
        Assert.Equal(5f, Ball.x);
        Do("click Pause", "frames 125");
        Assert.Equal(Centre, Ball);
    }

    [Fact]
    public void Quit_RestoresTimeShowsTheMenuAndParksPlayersAndBall() {
        // Quitting from pause puts timeScale back to 1 and parks the players and the ball at y
        // -999; a new game afterwards again has exactly four players.
        Start(RuntimePlatform.LinuxPlayer, "click 1plrs", "frames 1", "click Pause", "click quit");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("in view: MainMenu", InView);
        Assert.All(Players, p => Assert.Equal(-999f, p.transform.position.y));
        Assert.Equal(-999f, Ball.y);
        Do("frames 1", "click 2plrs", "frames 1");
        Assert.Equal(4, Players.Length);
    }

    [Fact]
    public void Rematch_StartsANewGameWithTheSamePlayersAndMode() {
        Start(RuntimePlatform.LinuxPlayer, "click 2plrs", "frames 1");
        // The same objects come back after the rematch, so it reuses the players rather than
        // creating new ones.
        GameObject[] players = Players;
        for (int i = 0; i < 5; i++) Goal(0);
        Do("click rematch", "frames 1");
        Assert.Equal("in view: Level UIStuff", InView);
        Assert.Equal("0", Text("Score0"));
        Assert.False(Game.isAI[0] || Game.isAI[1] || Game.isEndOfGame);
        Assert.Equal(players, Players);
    }

    [Fact]
    public void Leaderboard_SignInFailsHere_AndSaysSo() {
        // On Android sign-in fails here, both text objects show the failure, and authentication is
        // marked finished.
        Start(RuntimePlatform.Android, "click ButtonLeaderboard");
        Assert.Equal("Authenticating failed", Text("AuthenticatingText"));
        Assert.Equal("Authenticating failed", Text("New Text"));
        Assert.False(Game.isAuthenticating);

        // Signed in, the stored record is posted as it is, as the end of a clean-sheet game posts it.
        PlayerPrefs.SetInt("Record", 3);
        // Once it is signed in through this platform, clicking the leaderboard posts the stored
        // record of 3 unchanged and clears the text.
        SignedIn platform = new SignedIn();
        Social.Active = platform;
        Do("click ButtonLeaderboard");
        Assert.Equal(3, platform.reported);
        Assert.Equal("", Text("AuthenticatingText"));
    }

    /// <summary>
    /// A minimal social platform that serves as its own local user and keeps the last score handed
    /// to it.
    /// </summary>
    class SignedIn : UnityEngine.SocialPlatforms.ISocialPlatform, UnityEngine.SocialPlatforms.ILocalUser {
        public long reported;
        public UnityEngine.SocialPlatforms.ILocalUser localUser => this;
        /// <summary>
        /// It reports that no user is signed in, yet Authenticate calls back with success at once.
        /// </summary>
        public bool authenticated => false;
        public void Authenticate(Action<bool> callback) => callback(true);
        /// <summary>
        /// Only the score is kept; the board name is ignored and the callback is not invoked.
        /// </summary>
        public void ReportScore(long score, string board, Action<bool> callback) => reported = score;
        public void ShowLeaderboardUI() { }
    }

    [Fact]
    public void Links_OpenTheirAddresses() {
        // Each click prints exactly one "open" line with that link's address; the desktop keeps
        // both store links.
        Start(RuntimePlatform.LinuxPlayer, "click facebook", "click android", "click iphone");
        Assert.Equal(1, Count("open https://social.example/game-page"));
        Assert.Equal(1, Count("open https://store.example/apps/android-game"));
        Assert.Equal(1, Count("open https://store.example/apps/ios-game"));
    }

    [Fact]
    public void Players_JumpOnlyFromTheGround_AndNotAgainWithinHalfASecond() {
        // The first Q comes before the player is grounded, so nothing happens. Once grounded, Q
        // jumps. A landing 21 frames later adds nothing, but one 11 frames after that doubles the
        // velocity, so each jump adds the same amount.
        Start(RuntimePlatform.LinuxPlayer, "click 2plrs", "frames 1", "keys Q", "frames 1");
        GameObject player = Team(0)[0];
        Assert.Equal(0f, Jumped(player));
        Do("stay Player Ground", "frames 1");
        float once = Jumped(player);
        Assert.True(once > 0f);
        Do("frames 20", "stay Player Ground", "frames 1");
        Assert.Equal(once, Jumped(player));
        Do("frames 10", "stay Player Ground", "frames 1");
        Assert.Equal(2 * once, Jumped(player));
    }

    [Fact]
    public void Players_KickDrivesTheLegsBySide_TheFrontLegOnlyWhenAcrobatic() {
        // W kicks team 0 (back leg -1000) while team 1 rests (back leg -500), and the front legs
        // stay at 0. After the front leg is enabled and the leg limits are set again, the front
        // leg takes the back leg's speed with the sign flipped.
        Start(RuntimePlatform.LinuxPlayer, "click 2plrs", "frames 1", "keys W", "frames 1");
        Assert.All(Team(0), p => Assert.Equal((-1000f, 0f), (Motor(p, "LegBack"), Motor(p, "LegFront"))));
        Assert.All(Team(1), p => Assert.Equal((-500f, 0f), (Motor(p, "LegBack"), Motor(p, "LegFront"))));
        foreach (GameObject p in Players) {
            p.GetComponent<MyPlayer>().frontLegEnabled = true;
            p.GetComponent<MyPlayer>().SetLegLimits();
        }
        Do("frames 1");
        Assert.All(Team(0), p => Assert.Equal((-1000f, 1000f), (Motor(p, "LegBack"), Motor(p, "LegFront"))));
        Assert.All(Team(1), p => Assert.Equal((-500f, 500f), (Motor(p, "LegBack"), Motor(p, "LegFront"))));
    }

    [Fact]
    public void Players_OwnPartsAndGoalBarsDoNotCollide_AndABallHittingAPlayerSoundsAKick() {
        // Each player's head ignores the bottom goal bar and its own torso ignores its back leg,
        // but heads of different players still collide. Only the hit on a player prints "sound
        // kick"; the hit on the ground prints nothing.
        Start(RuntimePlatform.LinuxPlayer, "click 1plrs", "frames 2");
        Collider2D Part(GameObject player, string name) => player.transform.FindChild(name).GetComponent<Collider2D>();
        Collider2D bar = GameObject.FindGameObjectWithTag("BarBottom").GetComponent<Collider2D>();
        foreach (GameObject p in Players) {
            Assert.True(Physics2D.GetIgnoreCollision(Part(p, "Head"), bar));
            Assert.True(Physics2D.GetIgnoreCollision(Part(p, "Torso"), Part(p, "LegBack")));
        }
        Assert.False(Physics2D.GetIgnoreCollision(Part(Players[0], "Head"), Part(Players[1], "Head")));
        Do("hit Ball Player", "hit Ball Ground");
        Assert.Equal(1, Count("sound kick"));
    }

    [Fact]
    public void ScreenLayout_PauseKeepsItsOffsetsFromTheScreenEdges() {
        Start(RuntimePlatform.LinuxPlayer, "click 1plrs", "frames 1");
        Vector3 pause = GameObject.Find("Pause").transform.position;
        // 5 * 1280 / 720 = 8.889 is the right edge, and 1 less gives x 7.889; y 4 is 1 below the
        // top edge at 5.
        Assert.Equal(5f * 1280 / 720 - 1f, pause.x, 3);
        Assert.Equal(4f, pause.y, 3);
    }

    [Fact]
    public void Ads_TheRequestedAdIsShownAtEachGameEnd_FromOneAdsObject() {
        // One ad shows at each game end, so two game ends give two lines.
        Start(RuntimePlatform.LinuxPlayer, "click 1plrs", "frames 1");
        for (int i = 0; i < 5; i++) Goal(0);
        Assert.Equal(1, Count("ad: interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown"));
        Do("click rematch", "frames 1");
        for (int i = 0; i < 5; i++) Goal(0);
        Assert.Equal(2, Count("ad: interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown"));
        // A copy of the ads object converts to false, and only one object in the engine has an
        // AdsGameObject component.
        GameObject copy = (GameObject)UnityEngine.Object.Instantiate(GameObject.Find("AdsGameObject"));
        Assert.False(copy);
        Assert.Single(Engine.Objects, go => go.GetComponent<AdsGameObject>() != null);
    }
}
