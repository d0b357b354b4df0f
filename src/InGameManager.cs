/*
 * Holds the shared state of a match-board game scene: board matrices, move, time and score
 * counters, mission counters, prefabs, sprites, particle systems and sounds, with the mission
 * logic built on them. The mission list tipNivoa drives everything. SetUpMissionText gives the
 * timeSoFar text mesh one material per mission, and SetMissionText writes rich text whose quad
 * tags use material index i+1 for mission i, so the two methods must index missions the same way.
 * ProveriPobedu checks every mission's counter and starts the win animation; BringDownStuff
 * updates the bring-down counters and can start the end check. CheckMake enables or disables the
 * make button, and AnimInApp credits coins for a purchased product id. Static fields are shared by
 * every instance and keep their values until they are assigned again.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

public partial class InGameManager : MonoBehaviour
{
    /// <summary>
    /// Static event, so subscribers attach to the type rather than to an instance and stay attached
    /// until they unsubscribe.
    /// </summary>
    public static event EventHandler EndOfMove;
    public static event EventHandler EndOfMoveRocket;

    public int jumping = 0;
    public bool readyToFinish = false;

    public static float brzinaPada;
    public static float brzinaRokade;

    /// <summary>
    /// Has no initializer, so it is null until something assigns a list to it.
    /// </summary>
    public static List<GemScript> brojLopticaKojeSeKrecu;

    public static bool endOfGame = false;
    public static int levelInRow = 0;
    public static int LoadWorld = 9; //DO NOT TOUCH
    public static int LoadLevel = 3; //DO NOT TOUCH
    public static bool NextLevel = false;

    public static int startStars = -1;

    public static int startMoves = 50;
    /// <summary>
    /// ProveriPobedu reads this: on a tutorial level, a value of zero stops the mission loop before
    /// any check runs, so the level counts as won.
    /// </summary>
    public static int movesSoFar = 50;
    public static int animacija = 0;

    public static int firstRow = 5;

    public static int startSeconds = 500;
    /// <summary>
    /// SetMissionText shows this as mm:ss, so 500 prints as 08:20 and 65 prints as 01:05.
    /// </summary>
    public static int secondsSoFar = 500;
    /// <summary>
    /// Points missions compare this with levelScoreCap using &lt;=, so with a cap of 200 a score of
    /// 200 still fails and 201 wins.
    /// </summary>
    public static int score = 0;
    public static bool killBomb = false;
    // for destroying affected bombs again after rocket
    public static bool destroyAgain = false;
    public static GemColorEnum destroyedBoja = GemColorEnum.Blue;

    public static bool readyToFall = true;

    public static bool potezDozvoljen;

    public static bool paused = false;

    public static int whatMusic = 2;

    public static List<GameObject> destroyBombAgainList;

    public int potrebanBrZaLanac = 3; // pravi se uvek prvo prvo 3 laca
    public int brojVrsta = 20;
    public int brojKolona = 25;
    private float targetTime = 0.5f; //pola sekunde

    public int brojRazlBoja = 6;

    public MyArray[] helpmmAtrica;

    /// <summary>
    /// CheckMake indexes this as [column, row], with i running to brojKolona and j to brojVrsta, so
    /// the array must be at least brojKolona by brojVrsta.
    /// </summary>
    public GemScript[,] glavnaMatrica;  // 0ta kolona je ona iskljucena

    public GemScript[,] jellyMatrica;

    public string[] digPrefabs;
    public int digRepetition;
    public GameObject dropDownAlien;
    public GameObject rocketPrefab;
    public GameObject killerBomb;
    public GameObject donjaIvice;

    public GameObject jumperPrefab;

    public GameObject lopticaObjekat;

    Vector3 pozitionOutside = new Vector3(4f, -1.65f, 0f);

    public List<Vector3> pozicijeZaKamenPartikle;

    public Sprite[] ikoneZaMisije;

    public List<GemScript> hlpBrojLoop;

    public Sprite killActiveSprite;
    public Sprite killUnactiveSprite;

    public Sprite makeActiveSprite;
    public Sprite makeUnactiveSprite;

    public Sprite shuffleActiveSprite;
    public Sprite shuffleUnactiveSprite;

    public GameObject HolderKill;
    public GameObject HolderMake;
    public GameObject HolderShuffle;

    public Sprite Zvezde3;

    public int bombOnScreen = 0;
    public int rocketOnScreen = 0;

    private int comboMultiplier = 1;

    public Vector2[] rocketPositions;

    private float killSwitchStart = 3.387394f;
    private float makeSpecialStart = 6.693573f;
    private float shuffleStart = 0.104497f;

    Vector2 selektovanaLoptica = new Vector2(-1f, -1f);

    public int numberOfSpecial = 0;
    public GameObject ScoreText;

    /// <summary>
    /// BringDownStuff sets this only when proveriLance is already true when it runs.
    /// </summary>
    public bool proveriRupe = false;
    public int startJelly = 0;
    /// <summary>
    /// The first BringDownStuff call sets this; later calls, while it stays true, set proveriRupe
    /// instead.
    /// </summary>
    public bool proveriLance = false;

    public GameObject malecakBroji;

    /// <summary>
    /// Only the first numberOfMissions entries are read. LevelTypeContains stops at the array's
    /// length, but ProveriPobedu, SetMissionText and SetUpMissionText index it directly and need at
    /// least numberOfMissions entries.
    /// </summary>
    public GameTypes[] tipNivoa;

    private int maxBalanceGap = 10;

    public GameObject znakZaDrop;

    [HideInInspector]
    private float levelScoreCap = 200;

    public GameObject SpecialAnimation;

    public Sprite[] Sprites;
    public Sprite jelly;
    public Sprite jelly2;

    Vector2 _animirana1 = Vector2.one * -1;
    Vector2 animirana2 = Vector2.one * -1;


    public ParticleSystem bljesak;
    public ParticleSystem bljesakCrnaUbija;
    public ParticleSystem bljesakSpecijalna;
    public ParticleSystem bljesakBomba;
    public ParticleSystem bljesakPoeni;

    public ParticleSystem bljesakKamenPuca;

    public ParticleSystem bljesakKameleon;

    public ParticleSystem bljesakHorizontalna1;
    public ParticleSystem bljesakHorizontalna2;
    public ParticleSystem bljesakHorizontalna3;
    public ParticleSystem bljesakVertikalna1;
    public ParticleSystem bljesakVertikalna2;
    public ParticleSystem bljesakVertikalna3;

    public Sprite[] comboSprites;

    public Sprite soundOnSprite;
    public Sprite soundOffSprite;
    public Sprite musicOnSprite;
    public Sprite musicOffSprite;

    int toAdd = 5;

    /// <summary>
    /// Loop bound for every per-mission pass in this class; each pass reads tipNivoa[i] for i below
    /// this count.
    /// </summary>
    private int numberOfMissions = 1;

    public int proveraLanaca = 0;

    /// <summary>
    /// SetMissionText reads number, boja and tip from each entry. Rocket missions use only element
    /// 0, and balance missions print this group before the "/" separator.
    /// </summary>
    public CandyForCollecting[] collectCandy;
    /// <summary>
    /// Printed after the "/" separator on balance missions.
    /// </summary>
    public CandyForCollecting[] collectCandy2;
    public int totalCollect = 0;

    public GameObject pauzaHolder;

    public GameObject loadingStuff;
    private GameObject busilicaAnim;

    private bool isBalanceRunning = false;
    private bool waitForNext = false;
    private bool animiranjeDoKraja = false;

    public bool shuffling = false;
    [HideInInspector]
    public Dictionary<string, TeleporterClass> teleporteri;
    private bool pustiPrase;
    private bool shuffleInThisMove = false;
    private float idleStart = 0;

    public bool win = false;

    public GameObject chameleonMarkPrefab;

    GameObject balanceAnim;

    int tutorijalNededOverride = 0;

    bool everyOther = false;

    bool rocketTurnHelper = false;

    float speedUpRocket = 0;

    int toRememberShuffle = 0;

    int aktivneBombe = 0;

    Vector2 wherebomb;

    /// <summary>
    /// Counts down once per BringDownStuff call; ProveriPobedu treats any value above zero as an
    /// unmet bring-down mission.
    /// </summary>
    public int bringDownNumber = 0;
    /// <summary>
    /// Denominator of the bring-down progress in BringDownStuff, so the shader cutoff scales with
    /// the share already brought down.
    /// </summary>
    public int startBringDown = 0;
    public int bringDownNumberToSpawn = 0;
    public int bringFromPrevious = 0;
    public int bringDownOnScreen = 0;

    public GameObject intro2;

    public int[] bringDownStartPos;
    public int[] bringDownEndPos;

    int totalJelly = 0;
    private bool destroyedContagious = false;
    private bool foundContagious = false;

    public bool destroyBombAgain = false;

    private GameObject clickedOn;

    public bool restarting = false;

    private Vector3 scaleSave;

    private bool tutorijalActive = false;
    private bool tutorijalOnThisLevel = false;

    public Material tutorialMaterijal;

    public GameObject tutorijalHolder;

    bool kupovinaSrca = false;
    private List<List<Vector2>> _teleportList;
    bool inAppOut = false;
    float bombDropRate = 0;

    public bool endRocketGame = false;
    bool rocketEndMove = true;
    float rocketRate = 0;
    float chameleonRate = 0;

    bool setRocket = false;

    int bombDefault = 0;

    float verovatnocaPadanja = 0;

    bool outOfLives = false;

    float startPomeraj = 0;
    bool killSwitch = false;
    bool killSwitchDrag = false;

    bool makeSpecialDrag = false;

    bool shuffleDrag = false;

    int pointsInTurn = 0;

    Transform iviceDonjeParent;

    /// <summary>
    /// Jelly-like counter for dig missions: any value above zero fails the dig mission, and
    /// SetMissionText prints digLevel minus this value over digLevel.
    /// </summary>
    int currentDigLevel = 0;

    static Dictionary<string, int> dx = new Dictionary<string, int>();
    static Dictionary<string, int> dy = new Dictionary<string, int>();
    static Dictionary<string, int> dz = new Dictionary<string, int>();

    /// <summary>
    /// Total for dig missions: with 5 here and currentDigLevel at 2, the text reads "3/5".
    /// </summary>
    int digLevel = 0;

    Vector2[] pomereneLoptice;

    int brojPomerenihLoptica = 0;

    int duzinaLanca;
    int brojGrananja;

    bool pronadjenLanac = false;

    int[] overTable;

    /// <summary>
    /// Gets the mission text from SetMissionText; SetUpMissionText replaces its renderer's
    /// materials so the quad tags in that text have materials to point at.
    /// </summary>
    private TextMesh timeSoFar;

    Vector2 objectToCheck1;
    Vector2 objectToCheck2;

    float _reapeat = 0;
    float _reapeatB = 0;

    Transform lopticeHolder;

    bool proveriLanceSmall = false;

    /// <summary>
    /// Shared goal counter for the collect, rocket and balance missions: ProveriPobedu fails any of
    /// them while this is above zero.
    /// </summary>
    int totalSoFar = 0;

    SpriteRenderer comboSpriteRenderer;

    Animator listicZaPoteze;
    Animator maleckiAlien;

    Coroutine korutinaKamen = null;
    bool isCorutineRunning = false;

    float _idle = 0;

    bool vagicaFail = false;

    bool onece = false;

    bool switchV = false;

    bool animatingMovement = false;

    List<GemScript> listaZaShuffle;

    List<Vector2> pozicijeZaShuffle;

    bool checkForMoves = false;

    bool firsClick;

    int popuniTabluBezPoteza = 0;


    bool onlyOnce = false;

    float previousLoptice = 0;
    float previousBomb = 0;

    public Material jellyMaterial;
    public Material ballanceMaterial;
    public Material collectMaterial;
    public Material rocketMaterial;
    public Material bringMaterial;
    public Material genericFontMaterial;

    bool rotateDeadDig = false;

    GameObject odbrojavanje;

    public AudioSource soundConnect3Combo1;
    public AudioSource soundConnect3Combo1v2;
    public AudioSource soundConnect3Combo2;
    public AudioSource soundConnect3Combo3;
    public AudioSource soundConnect3Combo4;
    public AudioSource soundConnect3Combo5;
    public AudioSource soundDestroyBomb;
    public AudioSource soundDestroyFrozen;
    public AudioSource soundDestroyInfected;
    public AudioSource soundDestroyStone;
    public AudioSource soundDestroyStriped;
    public AudioSource soundDestroySuper;
    public AudioSource soundExcellent;
    public AudioSource soundBombAndBomb;
    public AudioSource soundBombAndSuper;
    public AudioSource soundStripedAndBomb;
    public AudioSource soundStripedAndStriped;
    public AudioSource soundStripedAndSuper;
    public AudioSource soundSuperAndSuper;
    public AudioSource soundMakeBomb;
    public AudioSource soundMakeInfected;
    public AudioSource soundMakeStriped;
    public AudioSource soundMakeSuper;
    public AudioSource soundMarvellous;
    public AudioSource soundReplaceWrong;
    public AudioSource soundSweet;
    public AudioSource soundTerrific;
    public AudioSource soundLoadingOdlazi;
    public AudioSource soundLoading;

    bool oneMove = false;
    bool skipOnce = false;

    bool movingUp = true;

    bool killedByLoop = false;

    /// <summary>
    /// Builds the material array of the mission text mesh. Slot 0 is the plain font, and slot i+1
    /// holds the icon material for mission i, which matches the "material=i+1" quad tags written by
    /// SetMissionText. Call it before the text is set so those indexes resolve.
    /// </summary>
    void SetUpMissionText()
    {
        // A single points or dig mission writes no quad, so the font material on its own is enough
        // and the method returns early.
        if(numberOfMissions == 1 && (LevelTypeContains(GameTypes.PointsTurns) || LevelTypeContains(GameTypes.PointsTime) || LevelTypeContains(GameTypes.DigTime) || LevelTypeContains(GameTypes.DigTurns)))
        {
            timeSoFar.GetComponent<Renderer>().materials = new Material[] { genericFontMaterial };
            return;
        }
        // One slot more than the missions, because slot 0 is kept for the font.
        Material[] newMat = new Material[numberOfMissions + 1];

        newMat[0] = genericFontMaterial;

        for (int i = 0; i < numberOfMissions; i++)
        {
            if (tipNivoa[i] == GameTypes.BringDownTime || tipNivoa[i] == GameTypes.BringDownTurns)
                newMat[i + 1] = bringMaterial;

            if (tipNivoa[i] == GameTypes.JellyTime || tipNivoa[i] == GameTypes.JellyTurns)
                newMat[i + 1] = jellyMaterial;

            if (tipNivoa[i] == GameTypes.CollectTime || tipNivoa[i] == GameTypes.CollectTurns)
                newMat[i + 1] = collectMaterial;

            if (tipNivoa[i] == GameTypes.BalanceTime || tipNivoa[i] == GameTypes.BalanceTurns)
                newMat[i + 1] = ballanceMaterial;

            if (tipNivoa[i] == GameTypes.RocketTime || tipNivoa[i] == GameTypes.RocketTurns)
                newMat[i + 1] = rocketMaterial;

            // A points mission at index 0 leaves its slot unassigned (null), since points text
            // writes the number without any quad tag; at a later index it gets the font material.
            if (tipNivoa[i] == GameTypes.PointsTime || tipNivoa[i] == GameTypes.PointsTurns)
            {
                if(i != 0)
                newMat[i + 1] = genericFontMaterial;
            }

            if (tipNivoa[i] == GameTypes.DigTime || tipNivoa[i] == GameTypes.DigTurns)
                newMat[i + 1] = genericFontMaterial;
        }

        timeSoFar.GetComponent<Renderer>().materials = newMat;
    }


    /// <summary>
    /// Returns true only if each of the first numberOfMissions missions has reached its goal, and
    /// on success starts AnimiranjeKrajaPobeda before returning. If numberOfMissions is 0 the loop
    /// never runs and the result is true. The local win hides the field of the same name, so this
    /// method never changes the field.
    /// </summary>
    bool ProveriPobedu()
    {
        bool win = true;

        for (int i = 0; i < numberOfMissions; i++)
        {
            // On a tutorial level with no moves left, the loop exits while win is still true, so
            // the level counts as won whatever the counters hold.
            if (tutorijalOnThisLevel && movesSoFar == 0)
            {
                break;
            }

            // On a tutorial level, a points mission whose score has reached the cap makes the
            // check fail at once.
            if (tipNivoa[i] == GameTypes.PointsTurns && tutorijalOnThisLevel && score >= levelScoreCap)
            {
                win = false;
                break;
            }

            switch (tipNivoa[i])
            {
                case GameTypes.PointsTurns:
                    // Uses <=, so the score must go above the cap: cap 200, score 200 is false,
                    // score 201 passes.
                    if (score <= levelScoreCap)
                        win = false;
                    break;
                case GameTypes.PointsTime:
                    if (score <= levelScoreCap)
                        win = false;
                    break;
                case GameTypes.BringDownTurns:
                    if (bringDownNumber > 0)
                        win = false;
                    break;
                case GameTypes.BringDownTime:
                    if (bringDownNumber > 0)
                        win = false;
                    break;
                case GameTypes.CollectTurns:
                    if (totalSoFar > 0)
                        win = false;
                    break;
                case GameTypes.CollectTime:
                    if (totalSoFar > 0)
                        win = false;
                    break;
                case GameTypes.RocketTurns:
                    if (totalSoFar > 0)
                        win = false;
                    break;
                case GameTypes.RocketTime:
                    if (totalSoFar > 0)
                        win = false;
                    break;
                case GameTypes.JellyTurns:
                    if (totalJelly > 0)
                        win = false;
                    break;
                case GameTypes.JellyTime:
                    if (totalJelly > 0)
                        win = false;
                    break;
                case GameTypes.BalanceTurns:
                    if (totalSoFar > 0)
                        win = false;
                    break;
                case GameTypes.BalanceTime:
                    if (totalSoFar > 0)
                        win = false;
                    break;
                case GameTypes.DigTime:
                    if (currentDigLevel > 0)
                        win = false;
                    break;
                case GameTypes.DigTurns:
                    if (currentDigLevel > 0)
                        win = false;
                    break;
                default:
                    break;
            }
            // Stops at the first unmet mission, so later missions are not checked.
            if (win == false)
                break;
        }


        if (win)
        {
            AnimiranjeKrajaPobeda();
        }
        return win;
    }

    /// <summary>
    /// Runs at most once per device: the PlayerPrefs key is written before TutorialHandler2 is
    /// called, so the tutorial will not start again even if this session ends early.
    /// </summary>
    void JumperTutorial()
    {
        if (!PlayerPrefs.HasKey("tutorijalJump"))
        {
            // Assigned before TutorialHandler2 is called, so it is in place when that method runs.
            tutorijalNededOverride = 5;

            PlayerPrefs.SetInt("tutorijalJump", 1);

            TutorialHandler2();
        }
    }

    /// <summary>
    /// Builds the rich-text mission line. sum is a rough width budget: points add 4, quad items 2,
    /// dig 3, and the timer 4. When sum reaches 3 a newline is added and sum resets. Each icon quad
    /// names material i+1, which depends on SetUpMissionText having filled that slot.
    /// </summary>
    void SetMissionText()
    {
        // Tutorial levels show the tutorial text in place of mission counters and skip the layout
        // below.
        if(tutorijalOnThisLevel)
        {
            timeSoFar.text = LanguageManager.tutorialText;
            TextMeshExtensions.AdjustFontSize(timeSoFar, false, true);
            Debug.Log("OCUUUUUUUUUUUU");
            return;
        }

        StringBuilder sb = new StringBuilder();
        int broj = 0;
        int sum = 0;
        bool hasTimer = false;
        for (int i = 0; i < numberOfMissions; i++)
        {

            if (tipNivoa[i] == GameTypes.PointsTurns || tipNivoa[i] == GameTypes.PointsTime)
            {
                // Points take a whole line. If something already sits on the line (bring-down
                // gives sum 2, so 2+4=6 > 4), a newline goes first and sum becomes 4; after the
                // cap is printed, 4 >= 3 adds the closing newline.
                sum += 4;
                if (sum > 4)
                {
                    sum = 4;
                    sb.Append("\n");
                    broj++;
                }
                sb.Append(levelScoreCap.ToString());
                if (sum >= 3)
                {
                    sum = 0;
                    sb.Append("\n");
                    broj++;
                }
            }

            if (tipNivoa[i] == GameTypes.BringDownTime || tipNivoa[i] == GameTypes.BringDownTurns)
            {
                sb.Append(bringDownNumber.ToString()).Append("<quad material=" + (i + 1) + " size=60 x=0 y=0 width=1 height=1 />");
                // The first icon item leaves sum at 2 with no wrap; the second makes 4, so two
                // icon items fit on a line before the newline.
                sum += 2;
                if (sum >= 3)
                {
                    sum = 0;
                    sb.Append("\n");
                    broj++;
                }
            }

            if (tipNivoa[i] == GameTypes.JellyTime || tipNivoa[i] == GameTypes.JellyTurns)
            {
                sb.Append(totalJelly.ToString()).Append("<quad material=" + (i + 1) + " size=60 x=0.7 y=0.7 width=0.33 height=0.33 />");
                sum += 2;
                if (sum >= 3)
                {
                    sum = 0;
                    sb.Append("\n");
                    broj++;
                }
            }

            if (tipNivoa[i] == GameTypes.RocketTime || tipNivoa[i] == GameTypes.RocketTurns)
            {
                // Rocket missions show only collectCandy[0]; the ColorNumbers helpers supply the
                // quad's x, y, width and height from that candy's boja and tip.
                sb.Append(collectCandy[0].number.ToString()).Append("<quad material=" + (i + 1) + " size=60 x=" + ColorNumbersX(collectCandy[0].boja, collectCandy[0].tip) + " y=" +
                    ColorNumbersY(collectCandy[0].boja, collectCandy[0].tip) + " width=" + ColorNumbersWidth(collectCandy[0].boja, collectCandy[0].tip) + " height=" + ColorNumbersHeight(collectCandy[0].boja, collectCandy[0].tip) + " /> " );
                sum += 2;
                if (sum >= 3)
                {
                    sum = 0;
                    sb.Append("\n");
                    broj++;
                }
            }

            if (tipNivoa[i] == GameTypes.DigTime || tipNivoa[i] == GameTypes.DigTurns)
            {
                sb.Append((digLevel - currentDigLevel).ToString()).Append("/").Append(digLevel);
                // Adding 3 always reaches the limit, so the dig counter always ends its line.
                sum += 3;
                if (sum >= 3)
                {
                    sum = 0;
                    sb.Append("\n");
                    broj++;
                }
            }

            if (tipNivoa[i] == GameTypes.CollectTime || tipNivoa[i] == GameTypes.CollectTurns)
            {
                for (int j = 0; j < collectCandy.Length; j++)
                {
                    sb.Append(collectCandy[j].number.ToString()).Append("<quad material=" + (i + 1) + " size=60 x=" +
                        ColorNumbersX(collectCandy[j].boja, collectCandy[j].tip) + " y=" + ColorNumbersY(collectCandy[j].boja, collectCandy[j].tip) +
                        " width=" + ColorNumbersWidth(collectCandy[j].boja, collectCandy[j].tip) +
                        " height=" + ColorNumbersHeight(collectCandy[j].boja, collectCandy[j].tip) + "/> ");
                    sum += 2;
                    if (sum >= 3)
                    {
                        sum = 0;
                        sb.Append("\n");
                        broj++;
                    }
                }
            }

            if (tipNivoa[i] == GameTypes.BalanceTime || tipNivoa[i] == GameTypes.BalanceTurns)
            {
                // With more than one mission, the balance groups are separated by "|" marks.
                if (numberOfMissions > 1)
                    sb.Append("|");

                for (int j = 0; j < collectCandy.Length; j++)
                {
                    sb.Append(collectCandy[j].number.ToString()).Append("<quad material=" + (i + 1) + " size=60 x=" +
                           ColorNumbersX(collectCandy[j].boja, collectCandy[j].tip) + " y=" + ColorNumbersY(collectCandy[j].boja, collectCandy[j].tip) +
                           " width=" + ColorNumbersWidth(collectCandy[j].boja, collectCandy[j].tip) +
                           " height=" + ColorNumbersHeight(collectCandy[j].boja, collectCandy[j].tip) + "/>");

                    sum += 2;
                    if (sum >= 3)
                    {
                        sum = 0;
                        sb.Append("\n");
                        broj++;
                    }
                }

                if (numberOfMissions > 1)
                    sb.Append("|");

                if (sum >= 3)
                {
                    sum = 0;
                    sb.Append("\n");
                    broj++;
                }

                // Separates the collectCandy group from the collectCandy2 group.
                sb.Append("/");

                if (numberOfMissions > 1)
                    sb.Append("|");

                for (int j = 0; j < collectCandy2.Length; j++)
                {
                    sb.Append(collectCandy2[j].number.ToString()).Append("<quad material=" + (i + 1) + " size=60 x=" +
                        ColorNumbersX(collectCandy2[j].boja, collectCandy2[j].tip) + " y=" + ColorNumbersY(collectCandy2[j].boja, collectCandy2[j].tip) +
                        " width=" + ColorNumbersWidth(collectCandy2[j].boja, collectCandy2[j].tip) +
                        " height=" + ColorNumbersHeight(collectCandy2[j].boja, collectCandy2[j].tip) + "/>");

                    // This assigns instead of adding, so the check below never fires inside this
                    // loop and the collectCandy2 entries all stay on one line.
                    sum = 2;
                    if (sum >= 3)
                    {
                        sum = 0;
                        sb.Append("\n");
                        broj++;
                    }
                }

                if (numberOfMissions > 1)
                    sb.Append("|");

                if (sum >= 3)
                {
                    sum = 0;
                    sb.Append("\n");
                    broj++;
                }

            }

            broj++;

            // IsTimeMission is called for each mission; once it returns true the timer is appended
            // after the loop.
            if (IsTimeMission())
            {
                hasTimer = true;
            }

        } // petlja za upis misija

        if (hasTimer)
        {
            // Integer division and remainder split seconds into minutes and seconds: 500 gives 8
            // and 20, each padded to two digits.
            int minuti = (secondsSoFar / 60);
            int sekunde = (secondsSoFar % 60);

            if (minuti < 10)
            {
                sb.Append("0").Append(minuti);
            }
            else
                sb.Append(minuti);
            broj++;
            sum++;
            sum++;

            if (sekunde < 10)
            {
                sb.Append(":").Append("0").Append(sekunde);
            }
            else
                sb.Append(":").Append(sekunde);
            sum++;
            sum++;

        }

        // Trim drops the newline that the last wrap leaves at the end.
        timeSoFar.text = sb.ToString().Trim();

        TextMeshExtensions.AdjustFontSize(timeSoFar, false, false);
    }

    /// <summary>
    /// Linear scan of the active mission types. It returns false when tipNivoa has fewer entries
    /// than numberOfMissions and the type has not yet been found.
    /// </summary>
    public bool LevelTypeContains(GameTypes tip)
    {
        for (int i = 0; i < numberOfMissions; i++)
        {
            if(i >= tipNivoa.Length)
            {
                return false;
            }
            if (tipNivoa[i] == tip)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Counts SpecialSuper gems still on the board that are not marked for destruction, stores the
    /// count in numberOfSpecial, and enables the make button only when the count is zero. Null
    /// cells are skipped, and cells are read over the brojKolona by brojVrsta range.
    /// </summary>
    public void CheckMake()
    {
        int count = 0;
        for (int i = 0; i < brojKolona; i++)
        {
            for (int j = 0; j < brojVrsta; j++)
            {
                if (glavnaMatrica[i, j] != null && glavnaMatrica[i, j].markedForDestroy == false && glavnaMatrica[i, j].tipLoptice.gemType == GemTypeEnum.SpecialSuper)
                {
                    count++;
                }
            }
        }

        numberOfSpecial = count;

        if (count == 0)
        {
            EnableMake();
        }
        else
        {
            DisableMake();
        }
    }

    public void EnableMake()
    {
        // Checks the stored count again, so a direct call while specials are on the board leaves
        // the button as it is.
        if (numberOfSpecial <= 0)
        {
            // The button sprite and collider live on the holder's first child, and they are
            // changed only while the holder is active.
            if (HolderMake.activeSelf)
            {
                HolderMake.transform.GetChild(0).SpriteRenderer().sprite = makeActiveSprite;
                HolderMake.transform.GetChild(0).GetComponent<Collider>().enabled = true;
            }
        }
    }

    public void DisableMake()
    {
        if (HolderMake.activeSelf)
        {
            HolderMake.transform.GetChild(0).SpriteRenderer().sprite = makeUnactiveSprite;
            HolderMake.transform.GetChild(0).GetComponent<Collider>().enabled = false;
        }
    }

    /// <summary>
    /// Maps a purchased product id to a coin amount, price and store label. It reports the purchase
    /// through ServerManager, then adds the coins locally with AddCoinsNoServer and plays a coin
    /// particle burst. Each id matches at most one branch, and an unknown id does nothing.
    /// </summary>
    void AnimInApp(string what)
    {
        string Product_Store = "Android";

        if (what == "sweetsmall")
        {
            ServerManager.activeObject.AddInApp(what, 600, 1.99f, Product_Store);
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
            CoinManager.AddCoinsNoServer(600);
        }


        if (what == "sweetmedium")
        {
            ServerManager.activeObject.AddInApp(what, 1800, 4.99f, Product_Store);
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
            CoinManager.AddCoinsNoServer(1800);
        }

        if (what == "sweetlarge")
        {
            ServerManager.activeObject.AddInApp(what, 4200, 9.99f, Product_Store);
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
            CoinManager.AddCoinsNoServer(4200);
            // The larger packs also set the RemoveAds flag, and PlayerPrefs.Save writes it to disk
            // at once.
            PlayerPrefs.SetInt("RemoveAds", 1);
            PlayerPrefs.Save();
        }

        if (what == "sweetmega")
        {
            ServerManager.activeObject.AddInApp(what, 8500, 19.99f, Product_Store);
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
            CoinManager.AddCoinsNoServer(8500);
            PlayerPrefs.SetInt("RemoveAds", 1);
            PlayerPrefs.Save();
        }

        if (what == "sweetgiga")
        {
            ServerManager.activeObject.AddInApp(what, 23000, 49.99f, Product_Store);
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
            CoinManager.AddCoinsNoServer(23000);
            PlayerPrefs.SetInt("RemoveAds", 1);
            PlayerPrefs.Save();
        }

        if (what == "sweettera")
        {
            ServerManager.activeObject.AddInApp(what, 46500, 99.99f, Product_Store);
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
            CoinManager.AddCoinsNoServer(46500);
            PlayerPrefs.SetInt("RemoveAds", 1);
            PlayerPrefs.Save();
        }

        if (what == "RemoveAds")
        {
            PlayerPrefs.SetInt("RemoveAds", 1);
            PlayerPrefs.Save();
            // GameObject.Find returns only active objects, so both named objects must exist and be
            // active here, or SetActive is called on null and throws.
            GameObject.Find("smallBack2").SetActive(false);
            GameObject.Find("ButtonRestore").SetActive(false);    
        }

        if (what == "Levels")
        {
            PlayerPrefs.SetInt("Unlocked", 1);
            PlayerPrefs.Save();
            GameObject.Find("ButtonRestore").SetActive(false);
        }

        if (what == "SweetsMania.Small")
        {
            ServerManager.activeObject.AddInApp(what, 600, 1.99f, "Android");
            CoinManager.AddCoinsNoServer(600);
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
        }

        if (what == "SweetsMania.Medium")
        {
            ServerManager.activeObject.AddInApp(what, 1800, 4.99f, "Android");
            CoinManager.AddCoinsNoServer(1800);
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
        }
        if (what == "SweetsMania.Large")
        {
            ServerManager.activeObject.AddInApp(what, 4200, 9.99f, "Android");
            CoinManager.AddCoinsNoServer(4200);
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
        }


        if (what == "small")
        {
            ServerManager.activeObject.AddInApp(what, 600, 1.99f, Product_Store);
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5); 
            CoinManager.AddCoinsNoServer(600);
        }

        if (what == "medium")
        {
            ServerManager.activeObject.AddInApp(what, 1800, 4.99f, Product_Store);
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
            CoinManager.AddCoinsNoServer(1800);
        }
        if (what == "large")
        {
            ServerManager.activeObject.AddInApp(what, 4200, 9.99f, Product_Store);
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
            CoinManager.AddCoinsNoServer(4200);
        }


        if (what == "Small600Coins")
        {
            ServerManager.activeObject.AddInApp(what, 600, 1.99f, "Amazon");
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
            CoinManager.AddCoinsNoServer(600);
        }

        if (what == "Medium1800Coins")
        {
            ServerManager.activeObject.AddInApp(what, 1800, 4.99f, "Amazon");
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
            CoinManager.AddCoinsNoServer(1800);
        }
        if (what == "Large4200Coins")
        {
            ServerManager.activeObject.AddInApp(what, 4200, 9.99f, "Amazon");
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
            CoinManager.AddCoinsNoServer(4200);
        }


        if (what == "sweets.small")
        {
            ServerManager.activeObject.AddInApp(what, 600, 1.99f, "Yandex");
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
            CoinManager.AddCoinsNoServer(600);
        }

        if (what == "sweets.medium")
        {
            ServerManager.activeObject.AddInApp(what, 1800, 4.99f, "Yandex");
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
            CoinManager.AddCoinsNoServer(1800);
        }

        if (what == "sweets.large")
        {
            ServerManager.activeObject.AddInApp(what, 4200, 9.99f, "Yandex");
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
            CoinManager.AddCoinsNoServer(4200);
        }

        if (what == "SamsungSmall")
        {
            ServerManager.activeObject.AddInApp(what, 600, 1.99f, "Samsung");
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
            CoinManager.AddCoinsNoServer(600);
        }

        if (what == "SamsungMedium")
        {
            ServerManager.activeObject.AddInApp(what, 1800, 4.99f, "Samsung");
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
            CoinManager.AddCoinsNoServer(1800);
        }
        if (what == "SamsungLarge")
        {
            ServerManager.activeObject.AddInApp(what, 4200, 9.99f, "Samsung");
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
            CoinManager.AddCoinsNoServer(4200);
        }
    }

    /// <summary>
    /// Called once per brought-down gem. After the game has ended it does nothing. Otherwise it
    /// lowers both counters, refreshes the mission text, moves the progress shader and, when the
    /// goal is reached, starts the end coroutine.
    /// </summary>
    public void BringDownStuff(GemScript gem)
    {
        if (endOfGame)
            return;

        bringDownNumber--;
        bringDownOnScreen--;


        if (IsTurnMission())
        {
            SetMissionText();
        }

        if (IsTimeMission())
        {
            SetMissionText();
        }

        // Progress share, clamped to 0.98 and scaled by 0.6. With startBringDown 10 and
        // bringDownNumber 4: 6/10 = 0.6, val = 0.36, cutoff = 0.24. At full progress the clamp
        // gives val 0.588, so the cutoff bottoms out at 0.012 and never reaches 0.
        float val = (0.6f * (Mathf.Clamp((float)(startBringDown - bringDownNumber) / startBringDown, 0f, 0.98f)));

        GameObject.Find("maliFound").GetComponent<Renderer>().material.SetFloat("_Cutoff", 0.6f - val);

        if (!proveriLance)
        {
            proveriLance = true;
        }
        else { proveriRupe = true; }

        if (bringDownNumber <= 0)
        {
            if (endOfGame)
                return;

            // Starts the coroutine by name, so this MonoBehaviour needs a coroutine method with
            // exactly this name.
            StartCoroutine("WaitForEndBringDown");
        }
    }

}
