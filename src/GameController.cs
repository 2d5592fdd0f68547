/*
 * Drives a two-sided match in which each side has two players. Start caches scene objects and
 * sprite names. InitNewGame hides the menu, creates the players once and colours them, resets the
 * ball, players and score, then clears menuVisible so that Update starts reading input. Each
 * frame, HandleControls merges AI, touch-button or keyboard input for each side and sends the same
 * jump and kick to both of that side's players. RandomizeGameMode rolls goal size, a special mode
 * and a ball type into a label. ShowMenu parks everything off screen, and EndGame shows the
 * rematch button and an interstitial ad.
 */
using UnityEngine;

public class GameController : MonoBehaviour {
    /// <summary>
    /// When true, SetNetSize, SetSpecials and SetBall each switch their matching setting flag on,
    /// so every variant can be rolled even if the player turned it off. The first round is still
    /// forced to defaults through firstStart.
    /// </summary>
    public bool cleanSheetMode = false;

    public static string leaderBoardID = "YOUR_LEADERBOARD_ID";
    public AdsGameObject adsGameObject;
	
    public GameObject playerPrefab;
    private Transform ballTransform;
    private Ball ballScript;

    /// <summary>
    /// Indexed [i, p], where p is the side and i is the player within it. Side 0 gets isLeft.
    /// Player 0 of a side gets jumpPower 3000 and starts at x 1 or -1; player 1 gets 5000 and
    /// starts at x 3 or -3.
    /// </summary>
    private Transform[,] playerTransforms = new Transform[2, 2];
    private MyPlayer[,] playerScripts = new MyPlayer[2, 2];

    private Sprite[] playerSprites;
    /// <summary>
    /// Kept parallel to playerSprites, same order, so SetSkinColor can find a sprite by name with
    /// Array.IndexOf.
    /// </summary>
    private string[] spriteNames;

    /// <summary>
    /// One score per side. InitNewGame zeroes both, and SetScore shows them.
    /// </summary>
    public int[] score = new int[2];

    /// <summary>
    /// While true, HandleControls forces AI output to false. Human input is not blocked here, and
    /// the AI timers keep cycling.
    /// </summary>
    public bool isWhistled = false;
    public bool isEndOfGame = false;

    private TextMesh gameModeText;
    private TextMesh gameModeTextBack;
    public Texture2D backGround;
    public Texture2D backGroundSnow;

    private MobileButton[] jumpButtons = new MobileButton[2];
    private MobileButton[] kickButtons = new MobileButton[2];

    /// <summary>
    /// Gates input in Update. MoveFromBorder also stops repositioning while this is true.
    /// </summary>
    public bool menuVisible = true;

    public bool isAuthenticating;
    public TextMesh authenticatingText;
    public TextMesh authenticatingTextChild;

    private void Awake() {
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    private void Start() {
        // On desktop, LoadButtons gives the four MobileButtons textures. A MobileButton with no
        // texture neither draws nor reacts, so on mobile the textures must come from the scene.
        DisablePhoneButtonsOnMobile();
        LoadButtons();
        LoadSettings();
        adsGameObject = GameObject.Find("AdsGameObject").GetComponent<AdsGameObject>();
        // EndGame later calls ShowInterstital on this same object.
        adsGameObject.RequestInterstital();

        gameModeText = GameObject.Find("GameMode").GetComponent<TextMesh>();
        gameModeTextBack = GameObject.Find("GameModeback").GetComponent<TextMesh>();

        jumpButtons[0] = GameObject.Find("JumpButtonBlue").GetComponent<MobileButton>();
        kickButtons[0] = GameObject.Find("KickButtonBlue").GetComponent<MobileButton>();
        jumpButtons[1] = GameObject.Find("JumpButtonRed").GetComponent<MobileButton>();
        kickButtons[1] = GameObject.Find("KickButtonRed").GetComponent<MobileButton>();
        this.authenticatingText = GameObject.Find("AuthenticatingText").GetComponent<TextMesh>();
        // The parent text and its child named "New Text" are both blanked here.
        authenticatingTextChild = this.authenticatingText.transform.FindChild("New Text").GetComponent<TextMesh>();
        this.authenticatingText.text = string.Empty;
        authenticatingTextChild.text = string.Empty;
        // Activates the Google Play Games platform and makes leaderBoardID the leaderboard its UI
        // opens by default.
        GooglePlayGames.PlayGamesPlatform.Activate();
        GooglePlayGames.PlayGamesPlatform.Instance.SetDefaultLeaderboardForUI(leaderBoardID);

        // Loads every Sprite under the Resources folder "Player"; their names are copied below in
        // the same order.
        playerSprites = Resources.LoadAll<Sprite>("Player");
        spriteNames = new string[playerSprites.Length];
        for (int i = 0; i < spriteNames.Length; i++) {
            spriteNames[i] = playerSprites[i].name;
        }

        ballTransform = GameObject.Find("Ball").transform;
        ballScript = GameObject.Find("Ball").GetComponent<Ball>();
        // Objects are hidden by moving them far away rather than deactivating them. ShowMenu and
        // InitNewGame use the same trick with 999.
        GameObject.Find("UIStuff").transform.position = new Vector3(99f, 99f, 99f);
        GameObject.Find("SettingsMenu").transform.position = new Vector3(99f, 99f, 99f);
    }


    private void Update() {
        // While the menu is visible, only Escape is handled (it quits), and no player input
        // reaches the players.
        if (menuVisible) {
            if (Input.GetKeyDown(KeyCode.Escape)) {
                Application.Quit();
            }
            return;
        }
        HandleControls();
    }

    /// <summary>
    /// Stays true until the first RandomizeGameMode call. Until then every randomizer forces chance
    /// 50, which selects normal goals, no special mode and the normal ball.
    /// </summary>
    private bool firstStart = true;
    private void LoadSettings() {
        // Each setting is stored as an int where 1 means on, and it defaults to 1 when missing.
        // The code only ever switches a flag on; a stored 0 leaves the field at its initial false.
        int storedValue = PlayerPrefs.GetInt("settingGoalSizes", 1);
        if (storedValue == 1) {
            settingGoalSizes = true;
        }
        storedValue = PlayerPrefs.GetInt("settingDifferentBalls", 1);
        if (storedValue == 1) {
            settingDifferentBalls = true;
        }
        storedValue = PlayerPrefs.GetInt("settingSpecialModes", 1);
        if (storedValue == 1) {
            settingSpecialModes = true;
        }
    }

    /// <summary>
    /// Builds one jump flag and one kick flag per side. AI sides are filled first; human sources
    /// then fill only the non-AI sides.
    /// </summary>
    private void HandleControls() {

        bool[] jumps = new bool[2];
        bool[] kicks = new bool[2];

        for (int p = 0; p < 2; p++) {
            if (isAI[p]) {
                // The AI alternates between pressing and releasing. When its timer expires while
                // holding an action, it releases both actions; otherwise it picks kick or jump
                // (the int Random.Range(0, 2) gives 0 or 1). Either way it waits 0.1 to 0.2 s. For
                // example, it kicks at t, releases near t+0.15 and presses again near t+0.3.
                if (Time.time > nextAIClickTime[p]) {
                    if (AIKicking[p] || AIJumping[p]) {
                        AIKicking[p] = false;
                        AIJumping[p] = false;
                        nextAIClickTime[p] = Time.time + Random.Range(0.1f, 0.2f);
                    } else {
                        int attackType = Random.Range(0, 2);
                        if (attackType == 0) {
                            AIKicking[p] = true;
                        }
                        else {
                            AIJumping[p] = true;
                        }
                        nextAIClickTime[p] = Time.time + Random.Range(0.1f, 0.2f);
                    }
                }
                jumps[p] = AIJumping[p];
                kicks[p] = AIKicking[p];
                if (isWhistled) {
                    jumps[p] = false;
                    kicks[p] = false;
                }
            }
        }

        // On Android or iPhone, sides read the touch buttons. Elsewhere, keyboard keys Q/W drive
        // side 0 and O/P drive side 1. MobileButton's Fire1 clicks are ignored on desktop because
        // the buttons are not read there.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
            for (int p = 0; p < 2; p++) {
                if (isAI[p]) continue;
                jumps[p] = jumpButtons[p].isClicked;
                kicks[p] = kickButtons[p].isClicked;
            }
        } else {
            if (!isAI[0]) {
                jumps[0] = Input.GetKey(KeyCode.Q);
                kicks[0] = Input.GetKey(KeyCode.W);
            }
            if (!isAI[1]) {
                jumps[1] = Input.GetKey(KeyCode.O);
                kicks[1] = Input.GetKey(KeyCode.P);
            }
        }

        // Jump is sent only when the flag is set. Kick receives the flag every frame, so a
        // released key reaches both players as false.
        for (int p = 0; p < 2; p++) {
            if (jumps[p]) {
                playerScripts[0, p].Jump();
                playerScripts[1, p].Jump();
            }

            playerScripts[0, p].Kick(kicks[p]);
            playerScripts[1, p].Kick(kicks[p]);
        }
    }

    /// <summary>
    /// Indexes playerTransforms, so InitNewGame must already have created the players. The ball and
    /// all four players are parked at y -999.
    /// </summary>
    public void ShowMenu() {
        GameObject.Find("MainMenu").transform.position = new Vector3(0f, 0f, 0f);
        GameObject.Find("Level").transform.position = new Vector3(999f, 999f, 999f);
        GameObject.Find("UIStuff").transform.position = new Vector3(999f, 999f, 999f);
        GameObject.Find("KickButtonBlue").GetComponent<MobileButton>().enabled = false;
        GameObject.Find("JumpButtonBlue").GetComponent<MobileButton>().enabled = false;
        GameObject.Find("KickButtonRed").GetComponent<MobileButton>().enabled = false;
        GameObject.Find("JumpButtonRed").GetComponent<MobileButton>().enabled = false;
        for (int i = 0; i < 2; i++) {
            for (int p = 0; p < 2; p++) {
                playerTransforms[i, p].position = new Vector2(0f, -999f);
            }
        }
        ballTransform.position = new Vector2(0f, -999f);

        menuVisible = true;
    }

    public bool settingGoalSizes = false;
    public bool settingDifferentBalls = false;
    public bool settingSpecialModes = false;

    /// <summary>
    /// SetNetSize must run first, because it assigns the label outright while the other two append
    /// with a "+" separator. For example, Huge goals, Slippery and Beach ball give "Huge
    /// goals+Slippery+Beach ball". Default goals plus Acrobatic gives just "Acrobatic".
    /// </summary>
    public void RandomizeGameMode() {
        string gameModeString = string.Empty;
        SetNetSize(ref gameModeString);
        SetSpecials(ref gameModeString);
        SetBall(ref gameModeString);
        gameModeText.text = gameModeString;
        gameModeTextBack.text = gameModeString;

        firstStart = false;
    }

    private void SetBall(ref string s) {
        bool normal = false;
        bool beach = false;
        bool american = false;

        if (cleanSheetMode) {
            settingDifferentBalls = true;
        }

        // Chance runs 0 to 79. Values 0–9 give the beach ball (1 in 8), 10–19 the American ball (1
        // in 8), and 20–79 the normal ball (3 in 4). The forced value 50 gives the normal ball.
        int chance = Random.Range(0, 80);
        if (firstStart || !settingDifferentBalls) {
            chance = 50;
        }
        if (chance < 10) {
            beach = true;
        }
        if (chance >= 10 && chance < 20) {
            american = true;
        }
        if (chance >= 20) {
            normal = true;
        }
        if (chance < 20) {
            if (s != string.Empty) {
                s += "+";
            }
            if (beach) s += "Beach ball";
            if (american) s += "American";
        }

        // Exactly one ball child has its renderer and collider enabled. The American ball uses a
        // PolygonCollider2D; the others use a CircleCollider2D.
        GameObject.Find("NormalBall").GetComponent<SpriteRenderer>().enabled = normal;
        GameObject.Find("NormalBall").GetComponent<CircleCollider2D>().enabled = normal;
        GameObject.Find("BeachBall").GetComponent<SpriteRenderer>().enabled = beach;
        GameObject.Find("BeachBall").GetComponent<CircleCollider2D>().enabled = beach;
        GameObject.Find("AmericanBall").GetComponent<SpriteRenderer>().enabled = american;
        GameObject.Find("AmericanBall").GetComponent<PolygonCollider2D>().enabled = american;

        // Drag is set on the shared Ball rigidbody, so it must be reset to 0 whenever the beach
        // ball is not chosen.
        if (beach) {
            GameObject.Find("Ball").GetComponent<Rigidbody2D>().drag = 1f;
        } else {
            GameObject.Find("Ball").GetComponent<Rigidbody2D>().drag = 0f;
        }
    }

    private void SetSpecials(ref string s) {
        bool acrobatic = false;
        bool slippery = false;
        bool showHeads = true;

        if (cleanSheetMode) {
            settingSpecialModes = true;
        }

        // Bands of 16: 0–15 Acrobatic, 16–31 Slippery, 32–47 No Heads, and 48–79 no special. That
        // makes each special 1 in 5 and no special 2 in 5.
        int chance = Random.Range(0, 80);
        if (firstStart || !settingSpecialModes) {
            chance = 50;
        }
        if (chance < 16) {
            acrobatic = true;
        }
        if (chance >= 16 && chance < 32) {
            slippery = true;
        }
        if (chance >= 32 && chance < 48) {
            showHeads = false;
        }
        if (chance < 48) {
            if (s != string.Empty) {
                s += "+";
            }
            if (acrobatic) s += "Acrobatic";
            if (slippery) s += "Slippery";
            if (!showHeads) s += "No Heads";
        }

        // SetLegLimits is called on all four players after frontLegEnabled changes, including when
        // Acrobatic is off.
        for (int p = 0; p < 2; p++) {
            for (int i = 0; i < 2; i++) {
                playerScripts[p, i].frontLegEnabled = acrobatic;
                playerScripts[p, i].SetLegLimits();
            }
        }
        for (int p = 0; p < 2; p++) {
            for (int i = 0; i < 2; i++) {
                // No Heads disables the head collider as well as the head, hair and neck sprites
                // on every player.
                playerTransforms[p, i].FindChild("Head").GetComponent<CircleCollider2D>().enabled = showHeads;
                playerTransforms[p, i].FindChild("Head").FindChild("Head").GetComponent<SpriteRenderer>().enabled = showHeads;
                playerTransforms[p, i].FindChild("Head").FindChild("Hair").GetComponent<SpriteRenderer>().enabled = showHeads;
                playerTransforms[p, i].FindChild("Torso").FindChild("Neck").GetComponent<SpriteRenderer>().enabled = showHeads;
            }
        }

        // Slippery shows the snow particles and the snow background, and swaps which ground
        // collider is active, so only one of Ground and SlipperyGround collides at a time.
        GameObject.Find("Light Snow").GetComponent<ParticleRenderer>().enabled = slippery;
        if (slippery) {
            GameObject.Find("Background").GetComponent<GUITexture>().texture = backGroundSnow;
            GameObject.Find("Ground").GetComponent<BoxCollider2D>().enabled = false;
            GameObject.Find("SlipperyGround").GetComponent<BoxCollider2D>().enabled = true;
        } else {
            GameObject.Find("Background").GetComponent<GUITexture>().texture = backGround;
            GameObject.Find("Ground").GetComponent<BoxCollider2D>().enabled = true;
            GameObject.Find("SlipperyGround").GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    private void SetNetSize(ref string s) {
        // Only the first two objects tagged Net are changed, and the loops below assume at least
        // two exist.
        GameObject[] nets = GameObject.FindGameObjectsWithTag("Net");

        if (cleanSheetMode) {
            settingGoalSizes = true;
        }

        float ySize = 1f;
        float yPosition = 1f;
        // Bands of 10: 0–9 small goals (y scale 0.7 at y -1.7), 10–19 huge (1.5 at -0.5), 20–29
        // moving, and 30–79 default. Moving and default both use scale 1 at y -1.261222. The
        // default branch sets the label to empty, which clears any label from the previous round.
        int chance = Random.Range(0, 80);
        if (firstStart || !settingGoalSizes) {
            chance = 50;
        }
        if (chance < 10) {
            s = "Small goals";
            ySize = 0.7f;
            yPosition = -1.7f;
            for (int i = 0; i < 2; i++) {
                nets[i].GetComponent<Net>().isMoving = false;
            }
        }
        if (chance >= 10 && chance < 20) {
            s = "Huge goals";
            ySize = 1.5f;
            yPosition = -0.5f;
            for (int i = 0; i < 2; i++) {
                nets[i].GetComponent<Net>().isMoving = false;
            }
        }
        if (chance >= 20 && chance < 30) {
            s = "Moving goals";
            ySize = 1f;
            yPosition = -1.261222f;
            for (int i = 0; i < 2; i++) {
                nets[i].GetComponent<Net>().isMoving = true;
            }
        }
        if (chance >= 30) {
            s = string.Empty;
            ySize = 1f;
            yPosition = -1.261222f;
            for (int i = 0; i < 2; i++) {
                nets[i].GetComponent<Net>().isMoving = false;
            }
        }

        // Net 0 is mirrored with x scale -1. Each net keeps its x position, and z is set to 0.
        for (int i = 0; i < 2; i++) {
            if (i == 0) {
                nets[i].transform.localScale = new Vector3(-1f, ySize, 1f);
            } else {
                nets[i].transform.localScale = new Vector3(1f, ySize, 1f);
            }
            nets[i].transform.position = new Vector3(nets[i].transform.position.x, yPosition, 0f);
        }
    }

    public bool[] isAI = new bool[2];
    private bool[] AIKicking = new bool[2];
    private bool[] AIJumping = new bool[2];
    /// <summary>
    /// Times are in Time.time seconds. They start at 0, so each AI side acts on its first frame.
    /// </summary>
    private float[] nextAIClickTime = new float[2];

    /// <summary>
    /// Players must be created before colouring and respawning, because those steps index the
    /// player arrays. menuVisible is cleared last, so Update does not call HandleControls before
    /// the arrays are filled.
    /// </summary>
    public void InitNewGame(bool isPlayer1AI, bool isPlayer2AI, bool isCleanSheetMode) {
        isAI[0] = isPlayer1AI;
        isAI[1] = isPlayer2AI;

        cleanSheetMode = isCleanSheetMode;

        GameObject.Find("MainMenu").transform.position = new Vector3(999f, 999f, 999f);
        GameObject.Find("Level").transform.position = new Vector3(0f, 0f, 0f);
        GameObject.Find("UIStuff").transform.position = new Vector3(0f, 0f, 0f);
        // The rematch button stays hidden until EndGame moves it back into view.
        GameObject.Find("rematch").transform.localPosition = new Vector3(999f, 999f, 999f);

        // A disabled MobileButton gets no Update or OnGUI, so its button is neither drawn nor
        // updated for an AI side.
        if (isAI[0]) {
            GameObject.Find("KickButtonBlue").GetComponent<MobileButton>().enabled = false;
            GameObject.Find("JumpButtonBlue").GetComponent<MobileButton>().enabled = false;
        } else {
            GameObject.Find("KickButtonBlue").GetComponent<MobileButton>().enabled = true;
            GameObject.Find("JumpButtonBlue").GetComponent<MobileButton>().enabled = true;
        }
        if (isAI[1]) {
            GameObject.Find("KickButtonRed").GetComponent<MobileButton>().enabled = false;
            GameObject.Find("JumpButtonRed").GetComponent<MobileButton>().enabled = false;
        } else {
            GameObject.Find("KickButtonRed").GetComponent<MobileButton>().enabled = true;
            GameObject.Find("JumpButtonRed").GetComponent<MobileButton>().enabled = true;
        }
        isWhistled = false;
        ballScript.respawnTime = 0f;
        InstantiatePlayers();
        SetColorsToPlayers();
        ballScript.RespawnBall();
        RespawnPlayers();
        score[0] = 0;
        score[1] = 0;
        SetScore();
        menuVisible = false;
        isEndOfGame = false;
    }

    public void SetScore() {
        // Concatenating with string.Empty turns the int into text. Both the front and the "back"
        // copy of each number are written.
        GameObject.Find("Score0").GetComponent<TextMesh>().text = string.Empty + score[0];
        GameObject.Find("Score1").GetComponent<TextMesh>().text = string.Empty + score[1];
        GameObject.Find("Score0back").GetComponent<TextMesh>().text = string.Empty + score[0];
        GameObject.Find("Score1back").GetComponent<TextMesh>().text = string.Empty + score[1];
    }

    /// <summary>
    /// Every rigidbody in each player's hierarchy is stopped before the player is moved. For
    /// example, [1, 1] gets startX -3, which is negated to 3. All players start at y -2.5.
    /// </summary>
    public void RespawnPlayers() {
        for (int i = 0; i < 2; i++) {
            for (int p = 0; p < 2; p++) {
                Rigidbody2D[] bodies = playerTransforms[i, p].GetComponentsInChildren<Rigidbody2D>();
                for (int k = 0; k < bodies.Length; k++) {
                    bodies[k].velocity = Vector2.zero;
                    bodies[k].angularVelocity = 0f;
                }

                float startX;
                if (i == 0) {
                    startX = -1f;
                } else {
                    startX = -3f;
                }
                if (p == 1) {
                    startX = -startX;
                }
                playerTransforms[i, p].position = new Vector2(startX, -2.5f);
            }
        }
    }

    private void InstantiatePlayers() {
        GameObject[] foundPlayers = GameObject.FindGameObjectsWithTag("Player");
        // If any object tagged Player already exists, nothing is created, and the arrays keep the
        // players from the earlier game.
        if (foundPlayers.Length > 0) return;

        GameObject go;
        for (int p = 0; p < 2; p++) {
            for (int i = 0; i < 2; i++) {
                go = (GameObject)Instantiate(playerPrefab);
                playerTransforms[i, p] = go.transform;
                playerScripts[i, p] = go.GetComponent<MyPlayer>();

                if (p == 0) {
                    playerScripts[i, p].isLeft = true;
                }
                if (i == 0) {
                    playerScripts[i, p].jumpPower = 3000f;
                } else {
                    playerScripts[i, p].jumpPower = 5000f;
                }
                // Right-side players are mirrored by flipping each body part's x scale to -1.
                if (p == 1) {
                    playerTransforms[i, p].FindChild("ArmBack").localScale = new Vector3(-1f, 1f, 1f);
                    playerTransforms[i, p].FindChild("ArmFront").localScale = new Vector3(-1f, 1f, 1f);
                    playerTransforms[i, p].FindChild("Head").localScale = new Vector3(-1f, 1f, 1f);
                    playerTransforms[i, p].FindChild("Torso").localScale = new Vector3(-1f, 1f, 1f);
                    playerTransforms[i, p].FindChild("LegBack").localScale = new Vector3(-1f, 1f, 1f);
                    playerTransforms[i, p].FindChild("LegFront").localScale = new Vector3(-1f, 1f, 1f);
                }
            }
        }
    }

    /// <summary>
    /// Both players on a side share socks, shorts and shirt colours; skin is rolled per player.
    /// Only the shirts are kept different between sides, so socks or shorts may match.
    /// </summary>
    public void SetColorsToPlayers() {
        Color team1Color = Color.black;
        bool areDifferent = false;

        for (int p = 0; p < 2; p++) {
            Color socksColor = GetRandomColor();
            Color shortsColor = GetRandomColor();
            Color shirtColor = Color.black;
            if (p == 0) {
                shirtColor = GetRandomColor();
                team1Color = shirtColor;
            }
            else {
                // Rerolls until side 1's shirt differs from side 0's. Seven of the eight colours
                // qualify, so this takes about 8/7 tries on average.
                while (areDifferent == false) {
                    shirtColor = GetRandomColor();
                    if (shirtColor != team1Color) {
                        areDifferent = true;
                    }
                }
            }

            for (int i = 0; i < 2; i++) {
                SetSkinColor(playerTransforms[i, p]);
                SetSocksColor(playerTransforms[i, p], socksColor);
                SetShortsColor(playerTransforms[i, p], shortsColor);
                SetShirtColor(playerTransforms[i, p], shirtColor);
            }
        }
    }

    private void SetSkinColor(Transform t) {
        // Both values are 1 or 2. skinNumber selects the skin sprite set for arms, head, neck and
        // knees.
        int skinNumber = Random.Range(0, 2) + 1;
        // Both values are 1 or 2.
        int hairNumber = Random.Range(0, 2) + 1;
        t.FindChild("ArmBack").FindChild("ArmBack").GetComponent<SpriteRenderer>().sprite = playerSprites[System.Array.IndexOf(spriteNames, "Arm" + skinNumber + "Back")];
        t.FindChild("ArmFront").FindChild("ArmFront").GetComponent<SpriteRenderer>().sprite = playerSprites[System.Array.IndexOf(spriteNames, "Arm" + skinNumber + "Front")];
        t.FindChild("Head").FindChild("Head").GetComponent<SpriteRenderer>().sprite = playerSprites[System.Array.IndexOf(spriteNames, "Head" + skinNumber)];
        t.FindChild("Torso").FindChild("Neck").GetComponent<SpriteRenderer>().sprite = playerSprites[System.Array.IndexOf(spriteNames, "Neck" + skinNumber)];
        t.FindChild("LegBack").FindChild("KneeBack").GetComponent<SpriteRenderer>().sprite = playerSprites[System.Array.IndexOf(spriteNames, "Knee" + skinNumber + "Back")];
        t.FindChild("LegFront").FindChild("KneeFront").GetComponent<SpriteRenderer>().sprite = playerSprites[System.Array.IndexOf(spriteNames, "Knee" + skinNumber + "Front")];

        // Skin 2 always gets hair 2, so the possible combinations are skin 1 with hair 1 or 2, and
        // skin 2 with hair 2.
        if (skinNumber == 2) {
            hairNumber = 2;
        }
        t.FindChild("Head").FindChild("Hair").GetComponent<SpriteRenderer>().sprite = playerSprites[System.Array.IndexOf(spriteNames, "Hair" + hairNumber)];
    }

    private void SetSocksColor(Transform t, Color col) {
        t.FindChild("LegFront").FindChild("SockFront").GetComponent<SpriteRenderer>().color = col;
        t.FindChild("LegBack").FindChild("SockBack").GetComponent<SpriteRenderer>().color = col;
    }

    private void SetShortsColor(Transform t, Color col) {
        t.FindChild("LegFront").FindChild("ShortsFront").GetComponent<SpriteRenderer>().color = col;
        t.FindChild("LegBack").FindChild("ShortsBack").GetComponent<SpriteRenderer>().color = col;
    }

    private void SetShirtColor(Transform t, Color col) {
        t.FindChild("Torso").FindChild("Torso").GetComponent<SpriteRenderer>().color = col;
        t.FindChild("ArmBack").FindChild("SleeveBack").GetComponent<SpriteRenderer>().color = col;
        t.FindChild("ArmFront").FindChild("SleeveFront").GetComponent<SpriteRenderer>().color = col;
    }

    private Color GetRandomColor() {
        // Int Random.Range excludes its upper bound, so i is 0 to 7 and each of the eight fixed
        // colours has a 1 in 8 chance.
        int i = Random.Range(0, 8);
        if (i == 0) return new Color(0.8f, 0f, 0f);
        if (i == 1) return new Color(0f, 0.8f, 0f);
        if (i == 2) return new Color(0f, 0f, 0.8f);
        if (i == 3) return new Color(0.8f, 0.8f, 0f);
        if (i == 4) return new Color(0.1f, 0.1f, 0.1f);
        if (i == 5) return new Color(0.8f, 0.8f, 0.8f);
        if (i == 6) return new Color(0.8f, 0.4f, 0f);
        if (i == 7) return new Color(0f, 0.8f, 0.8f);
        return Color.red;
    }

    public void EndGame() {
        // Setting isEndOfGame does not stop input here; HandleControls still runs while
        // menuVisible is false.
        isEndOfGame = true;
        GameObject.Find("rematch").transform.localPosition = new Vector3(0f, -0.5f, 0f);
        adsGameObject.ShowInterstital();
    }

    private void LoadButtons() {
        // Desktop only: loads the web textures from Resources for the four MobileButtons.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
            return;
        }
        GameObject.Find("JumpButtonBlue").GetComponent<MobileButton>().texture = Resources.Load<Texture>("jumpButtonBlueWeb");
        GameObject.Find("KickButtonBlue").GetComponent<MobileButton>().texture = Resources.Load<Texture>("kickButtonBlueWeb");
        GameObject.Find("JumpButtonRed").GetComponent<MobileButton>().texture = Resources.Load<Texture>("jumpButtonRedWeb");
        GameObject.Find("KickButtonRed").GetComponent<MobileButton>().texture = Resources.Load<Texture>("kickButtonRedWeb");
    }

    private void DisablePhoneButtonsOnMobile() {
        // On mobile, the android and iphone objects are deactivated. Elsewhere, the clean-sheet
        // and leaderboard buttons are deactivated and the 1- and 2-player buttons are spread to x
        // -2 and 2 at y 2.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
            GameObject.Find("android").SetActive(false);
            GameObject.Find("iphone").SetActive(false);
        }
        else {
            GameObject.Find("ButtonCleanSheet").SetActive(false);
            GameObject.Find("ButtonLeaderboard").SetActive(false);
            GameObject.Find("1plrs").transform.localPosition = new Vector3(-2f, 2f);
            GameObject.Find("2plrs").transform.localPosition = new Vector3(2f, 2f);
        }
    }


}
