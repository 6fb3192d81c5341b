/*
 * Drives cube obstacle spawning for a run. OnPlay is raised through EventManager's play event and
 * starts levelManagement, a timed script that steps through five coloured levels, a finishing
 * screen and then endless mode. Each stage recolours the tunnel, cubes, score and background
 * through GameController and shows its title child for two seconds. It then runs spawn patterns,
 * started by InvokeRepeating or nested coroutines, between onStartLevel and onEndLevel. Every
 * pattern ends in activateCubeQuickly, which turns a ring slot index into a pooled cube ahead of
 * the camera. Pattern progress lives in static counters that must be reset before a pattern
 * restarts, and Update halts everything once LoseGame.loseGame is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class PlaceCubes : MonoBehaviour
{

    /// <summary>
    /// Period of the zig and zag invokes. At 0.05 s the twelve cubes of one sweep arrive within 0.2
    /// + 11 × 0.05 = 0.75 s of its start.
    /// </summary>
    private float secondsBetweenCubes = 0.05f;
    /// <summary>
    /// Spawn depth: cubes keep their slot's x and y and are placed at the camera's z minus this
    /// value.
    /// </summary>
    private float cubeDistanceFromCamera = 40;

    private Vector3 cubePosition;
    private Vector3 cubeRotation;
    public GameObject cameraObject;

    private bool isRunning;


    private int attemptNumber = 0;

    /// <summary>
    /// Static and switched on only when the scripted levels finish. Update reads it every frame to
    /// cycle the cube and score colours.
    /// </summary>
    public static bool endlessMode = false;
    /// <summary>
    /// Direction of the endless hue sweep. It flips when cubeColorH reaches 0 or 1.
    /// </summary>
    private bool goingUp = true;

    public AudioClip gong;
    public AudioClip tada;

    /// <summary>
    /// Index of the title child shown by NextLevel. OnPlay resets it to 0, so the first stage shows
    /// child 1 and a full run ends at 7.
    /// </summary>
    public static int level;

    public GameObject levelText;
    private Component[] levelTextComponents;
    /// <summary>
    /// Holds levelText itself at index 0, followed by its descendants in hierarchy order, so entry
    /// n is the title for level n.
    /// </summary>
    private List<GameObject> levelTextGameObjects;

    public GameObject levelLightGameObject;

    public GameObject ball;

    private AudioSource audioC;

    private Color myPurple;
    private Color myOrange;
    private Color myBlue;
    private Color myGrey;
    private Color myEndless;

    private Color pinkCubes;
    private Color purpleCubes;
    private Color orangeCubes;
    private Color blueCubes;
    private Color blackCubes;
    private Color endlessCubes;

    private Color purpleScore;
    private Color purpleHighScore;
    private Color blueScore;
    private Color blueHighScore;
    private Color orangeScore;
    private Color orangeHighScore;
    private Color blackScore;
    private Color blackHighScore;
    private Color endlessScore;
    private Color endlessHighScore;

    private Color purpleBG;
    private Color blueBG;
    private Color orangeBG;
    private Color blackBG;
    private Color endlessBG;

    private Color cubeColor;
    /// <summary>
    /// Hue in the 0 to 1 range expected by Color.HSVToRGB. Saturation and value stay at 1.
    /// </summary>
    private float cubeColorH;
    private float cubeColorS = 1f;
    private float cubeColorV = 1f;

    /// <summary>
    /// Phase of the plus shape: 0 draws one slot, 1 draws three adjacent slots, and 2 draws the
    /// single slot again.
    /// </summary>
    private int plusStep;
    /// <summary>
    /// Centre slot of the current plus. Drawn from 2 to 14, so plusRand ± 1 stays within 1 to 15.
    /// </summary>
    private int plusRand;

    //keep track where each cube should be spawned for each level
    private static int lineCube1 = 1;
    /// <summary>
    /// lineCube1 and lineCube2 step toward each other from 1 and 16 to draw the converging part of
    /// the line pattern. lineCube1 then continues as a plain call counter.
    /// </summary>
    private static int lineCube2 = 16;
    /// <summary>
    /// Number of rows already drawn of the current diamond, from 0 to 7. cube1 and cube2 hold the
    /// pair of slots for the next row.
    /// </summary>
    private static int diamondStep = 0;
    private static int cube1 = 7;
    private static int cube2 = 10;

    /// <summary>
    /// Next slot of the ascending zig sweep (1 to 12) and of the descending zag sweep (16 down to
    /// 5).
    /// </summary>
    private static int zigPosition = 1;
    private static int zagPosition = 16;

    //used for epitude points clear (pattern)

    public static float randomCubeRate = 0.1f;
    /// <summary>
    /// Static, so the faster rates carry across endless episodes and plays until
    /// resetCubeRateVariables restores them. InvokeRepeating reads a rate when the invoke starts,
    /// so a reduction only affects the next pattern that uses it.
    /// </summary>
    public static float singleEntryRate = 2;
    public static float ZZRate = 2f;


    void Awake()
    {
        levelTextComponents = new Component[11]; //for 10 levels and menu

        // GetComponentsInChildren includes levelText's own Transform first, so after the loop
        // index 0 is levelText itself.
        levelTextComponents = levelText.GetComponentsInChildren<Transform>();
        levelTextGameObjects = new List<GameObject>();

        for (int i = 0; i < levelTextComponents.Length; i++)
        {
            levelTextGameObjects.Add(levelTextComponents[i].gameObject);
            levelTextGameObjects[i].SetActive(false);
            // Index 0 deactivates levelText itself, so this switches the parent back on while its
            // title children stay hidden.
            levelText.SetActive(true);
        }

        //used by endless mode (so cubes change through rainbow)
        cubeColor = Color.red;
        // Seeds the HSV fields from red, which gives S and V of 1. The hue is then pinned to 0 so
        // the sweep starts at the low end of its range.
        Color.RGBToHSV(cubeColor, out cubeColorH, out cubeColorS, out cubeColorV);
        cubeColorH = 0;
        // This AudioSource on levelText plays the finishing and endless sounds.
        audioC = levelText.GetComponent<AudioSource>();

        ColorUtility.TryParseHtmlString("#C362D3", out myPurple);
        ColorUtility.TryParseHtmlString("#1B6387", out myBlue);
        ColorUtility.TryParseHtmlString("#EC6C2D", out myOrange);
        ColorUtility.TryParseHtmlString("#6E6E6E", out myGrey);
        ColorUtility.TryParseHtmlString("#000000", out myEndless);

        //cube colors
        ColorUtility.TryParseHtmlString("#12BB04", out pinkCubes);
        ColorUtility.TryParseHtmlString("#00FFFF", out purpleCubes);
        ColorUtility.TryParseHtmlString("#FF9900", out blueCubes);
        ColorUtility.TryParseHtmlString("#FBFF00", out orangeCubes);
        ColorUtility.TryParseHtmlString("#FF0000", out blackCubes);
        ColorUtility.TryParseHtmlString("#FBFF00", out endlessCubes);

        //Score Colors
        ColorUtility.TryParseHtmlString("#B600C1", out purpleScore);
        ColorUtility.TryParseHtmlString("#3B0045", out purpleHighScore);
        ColorUtility.TryParseHtmlString("#09808A", out blueScore);
        ColorUtility.TryParseHtmlString("#00314A", out blueHighScore);
        ColorUtility.TryParseHtmlString("#8A5800", out orangeScore);
        ColorUtility.TryParseHtmlString("#1F0F00", out orangeHighScore);
        ColorUtility.TryParseHtmlString("#770000", out blackScore);
        ColorUtility.TryParseHtmlString("#230303", out blackHighScore);
        ColorUtility.TryParseHtmlString("#FFFFFF", out endlessScore);
        ColorUtility.TryParseHtmlString("#FFFFFF", out endlessHighScore);


        //background colours
        ColorUtility.TryParseHtmlString("#D69FFF", out purpleBG);
        ColorUtility.TryParseHtmlString("#9FCBFF", out blueBG); 
        ColorUtility.TryParseHtmlString("#FFDAA3", out orangeBG);
        ColorUtility.TryParseHtmlString("#E2E2E2", out blackBG); 
        ColorUtility.TryParseHtmlString("#000000", out endlessBG);

        // First plus centre. Int Random.Range excludes the upper bound, so this gives 2 to 14.
        plusRand = Random.Range(2, 15);
    }


    void Update()
    {
        // Checked every frame, so once the game is lost this stops all running coroutines, invokes
        // and active items, including the endless episode chain.
        if (LoseGame.loseGame)
        {
            isRunning= false;
            StopAllCoroutines();
            CancelInvoke();
            ItemPool.DeactivateAllItems();
        }


        // In endless mode the hue moves 0.005 per frame between 0 and 1, so one sweep takes 200
        // frames. Each frame the same colour goes to the cube material and to both score texts.
        if (endlessMode)
        {
            //changing color based off of hsv colour:

            //if at the top of the loop
            if (cubeColorH <= 0)
            {
                goingUp = true;
            }
            //else if at the bottom of the loop
            else if (cubeColorH >= 1)
            {
                goingUp = false;
            }
            //otherwise.. 
            if (goingUp)
            {
                cubeColorH += 0.005f;
            }
            else if (!goingUp)
            {
                cubeColorH -= 0.005f;
            }

            //change the colour by H everytime update is called
            Color rainbow = Color.HSVToRGB(cubeColorH, cubeColorS, cubeColorV);
            GameController.setCubeMaterialColour("_Color", rainbow);
            GameController.setScoreTextColour(rainbow, rainbow);
        }
    }


    /// <summary>
    /// Runs on EventManager's play event. Resetting level to 0 makes the first NextLevel show title
    /// 1.
    /// </summary>
    void OnPlay()
    {
        attemptNumber++;
        level = 0;
        isRunning = false;

        //check if it's running is false. start line management
        if (!isRunning)
        {
            StartCoroutine(levelManagement());
        }
    }


    /// <summary>
    /// The subscription follows the enabled state: a disabled spawner ignores play events, and
    /// OnDisable removes the same handler.
    /// </summary>
    void OnEnable()
    {
        // Use this for initialization (called before Start)
        EventManager.onPlayEvent += OnPlay; //p.133
    }

    void OnDisable()
    {
        EventManager.onPlayEvent -= OnPlay;
    }

    //can't name it level - as conflicts with variable level
    void NextLevel()
    {
        // Advances the shared level index and shows that title and the level light; callers hide
        // both again after two seconds. A run makes seven calls, so levelText needs at least seven
        // descendants after itself.
        level++;
        levelTextGameObjects[level].SetActive(true);
        levelLightGameObject.SetActive(true);
    }


    IEnumerator levelManagement()
    {
        // The while body ends in yield break, so it runs only once. The sequence ends early only
        // through StopAllCoroutines in Update.
        isRunning = true;

        while (isRunning)
        {
            yield return new WaitForSeconds(0.5f);
            // Shows MenuController's head icon for two seconds before the first level begins.
            MenuController.turnHeadIcon.SetActive(true);
            yield return new WaitForSeconds(2);
            MenuController.turnHeadIcon.SetActive(false);
            yield return new WaitForSeconds(0.5f);
            NextLevel();
            GameController.setCubeMaterialColour("_Color", pinkCubes);
            yield return new WaitForSeconds(2f);
            levelTextGameObjects[level].SetActive(false);
            levelLightGameObject.SetActive(false);

            InvokeRepeating("SpawnRandomCubes", 0.22f, 0.22f); //4.55 cubes per sec
            // PlaceItems starts its item spawning on this event and cancels it on onEndLevel.
            EventManager.onStartLevel();

            yield return new WaitForSeconds(10f);
            CancelInvoke("SpawnRandomCubes");
            yield return new WaitForSeconds(0.75f);

            // At the default ZZRate of 2, two zigzags take 2 × 2 × 2 = 8 s, which matches the wait
            // below.
            StartCoroutine(SpawnZigZag(2));
            yield return new WaitForSeconds(8f);
            StopCoroutine(SpawnZigZag(2));

            InvokeRepeating("SpawnRandomCubes", 0.22f, 0.22f); //4.55 cubes per sec
            yield return new WaitForSeconds(6f);
            CancelInvoke("SpawnRandomCubes");
            EventManager.onEndLevel();
            yield return new WaitForSeconds(1.5f);

            //New Cube Set
            NextLevel();
            GameController.setTunnelMaterialColour("_Color", myPurple);
            GameController.setCubeMaterialColour("_Color", purpleCubes);
            GameController.setScoreTextColour(purpleScore, purpleHighScore);
            GameController.setBackgroundColor(purpleBG);
            yield return new WaitForSeconds(2f);
            levelTextGameObjects[level].SetActive(false);
            levelLightGameObject.SetActive(false);



            // Rings start after 1.5 s and repeat every 2 s, so the 5.5 s window yields two or
            // three rings.
            InvokeRepeating("SpawnSingleEntries", 1.5f, 2f); //2
            EventManager.onStartLevel();

            yield return new WaitForSeconds(5.5f);
            CancelInvoke("SpawnSingleEntries");
            yield return new WaitForSeconds(0.75f);


            InvokeRepeating("SpawnRandomCubes", 0.18f, 0.18f); //5.55 cubes per sec

            yield return new WaitForSeconds(10f);
            CancelInvoke("SpawnRandomCubes");
            yield return new WaitForSeconds(0.75f);

            StartCoroutine(SpawnZigZag(1));
            yield return new WaitForSeconds(4f);
            StopCoroutine(SpawnZigZag(1));
            yield return new WaitForSeconds(0.5f);

            InvokeRepeating("SpawnRandomCubes", 0.18f, 0.18f); //5.55 cubes per sec
            yield return new WaitForSeconds(10f);
            CancelInvoke("SpawnRandomCubes");
            EventManager.onEndLevel();
            yield return new WaitForSeconds(1.5f);

            //Diamond CUBE SET
            NextLevel();
            GameController.setTunnelMaterialColour("_Color", myBlue);
            GameController.setCubeMaterialColour("_Color", blueCubes);
            GameController.setScoreTextColour(blueScore, blueHighScore);
            GameController.setBackgroundColor(blueBG);
            yield return new WaitForSeconds(2f);
            levelTextGameObjects[level].SetActive(false);
            levelLightGameObject.SetActive(false);



            // SpawnDiamond draws for 2 s and then pauses 2 s inside itself; the 2.5 s wait covers
            // the drawing.
            StartCoroutine(SpawnDiamond(1));
            EventManager.onStartLevel();

            yield return new WaitForSeconds(2.5f);
            StopCoroutine(SpawnDiamond(1));

            InvokeRepeating("SpawnRandomCubes", 0.15f, 0.15f); //6.67 cubes persec
            yield return new WaitForSeconds(10f);
            CancelInvoke("SpawnRandomCubes");
            yield return new WaitForSeconds(1f);

            StartCoroutine(SpawnZigZag(1));
            yield return new WaitForSeconds(4f);
            StopCoroutine(SpawnZigZag(1));

            InvokeRepeating("SpawnSingleEntries", 1.5f, 2f); //2
            yield return new WaitForSeconds(5.5f);
            CancelInvoke("SpawnSingleEntries");
            yield return new WaitForSeconds(1f);

            InvokeRepeating("SpawnRandomCubes", 0.15f, 0.15f); //6.67 cubes persec
            yield return new WaitForSeconds(5f);
            CancelInvoke("SpawnRandomCubes");
            EventManager.onEndLevel();
            yield return new WaitForSeconds(1.5f);

            //Plus Bricks Set 4
            NextLevel();
            GameController.setTunnelMaterialColour("_Color", myOrange);
            GameController.setCubeMaterialColour("_Color", orangeCubes);
            GameController.setScoreTextColour(orangeScore, orangeHighScore);
            GameController.setBackgroundColor(orangeBG);
            yield return new WaitForSeconds(2f);
            levelTextGameObjects[level].SetActive(false);
            levelLightGameObject.SetActive(false);


            // Twenty plusses at 0.09 + 0.25 = 0.34 s each take about 6.8 s, inside the 7.75 s
            // wait.
            StartCoroutine(plusPatternRoutine(20));
            EventManager.onStartLevel();

            yield return new WaitForSeconds(7.75f);
            StopCoroutine(plusPatternRoutine(20));

            StartCoroutine(SpawnDiamond(1));
            yield return new WaitForSeconds(2.5f);
            StopCoroutine(SpawnDiamond(1));

            InvokeRepeating("SpawnRandomCubes", 0.13f, 0.13f); //7.69 cubes per sec
            yield return new WaitForSeconds(5);
            CancelInvoke("SpawnRandomCubes");


            InvokeRepeating("SpawnSingleEntries", 1.5f, 2f); //2
            yield return new WaitForSeconds(5.5f);
            CancelInvoke("SpawnSingleEntries");
            yield return new WaitForSeconds(1f);


            // Ten plusses take about 3.4 s, inside the 3.875 s wait.
            StartCoroutine(plusPatternRoutine(10));
            yield return new WaitForSeconds(3.875f);
            StopCoroutine(plusPatternRoutine(10));


            InvokeRepeating("SpawnRandomCubes", 0.13f, 0.13f); //7.69 cubes per sec
            yield return new WaitForSeconds(5);
            CancelInvoke("SpawnRandomCubes");

            EventManager.onEndLevel();
            yield return new WaitForSeconds(1.5f);

            //Line SET
            NextLevel();
            GameController.setTunnelMaterialColour("_Color", myGrey);
            GameController.setCubeMaterialColour("_Color", blackCubes);
            GameController.setScoreTextColour(blackScore, blackHighScore);
            GameController.setBackgroundColor(blackBG);
            yield return new WaitForSeconds(2f);
            levelTextGameObjects[level].SetActive(false);
            levelLightGameObject.SetActive(false);


            // A line burst lasts 1.06 s, inside the 1.5 s wait.
            StartCoroutine(SpawnLineRoutine());
            EventManager.onStartLevel();

            yield return new WaitForSeconds(1.5f);
            StopCoroutine(SpawnLineRoutine());


            InvokeRepeating("SpawnRandomCubes", 0.1f, 0.1f); //10 cubes per sec
            yield return new WaitForSeconds(10);
            CancelInvoke("SpawnRandomCubes");
            yield return new WaitForSeconds(0.75f);


            StartCoroutine(plusPatternRoutine(20));
            yield return new WaitForSeconds(7.75f);
            StopCoroutine(plusPatternRoutine(20));
            yield return new WaitForSeconds(0.75f);


            StartCoroutine(SpawnZigZag(1));
            yield return new WaitForSeconds(3.75f);
            StopCoroutine(SpawnZigZag(1));


            StartCoroutine(SpawnDiamond(1));
            yield return new WaitForSeconds(2.5f);
            StopCoroutine(SpawnDiamond(1));

            InvokeRepeating("SpawnRandomCubes", 0.1f, 0.1f); //10 cubes per sec
            yield return new WaitForSeconds(10);
            CancelInvoke("SpawnRandomCubes");
            yield return new WaitForSeconds(0.75f);

            InvokeRepeating("SpawnSingleEntries", 1.5f, 2f); //2
            yield return new WaitForSeconds(5.5f);
            CancelInvoke("SpawnSingleEntries");
            yield return new WaitForSeconds(1f);

            // START LINE - SO ITS EASIER TIMING WISE
            resetLineClassVariables();
            StartCoroutine(SpawnLineRoutine());

            EventManager.onEndLevel();
            yield return new WaitForSeconds(1.5f);


            StopCoroutine(SpawnLineRoutine());
            yield return new WaitForSeconds(1.75f);

            //Finishing Screen
            NextLevel();
            // Lowers GameController's music by 0.35 while the finishing sounds play. The endless
            // stage adds the same amount back after the gong.
            GameController.audioSource.volume -= 0.35f;
            audioC.Play();
            audioC.PlayOneShot(tada, 0.5f);
            yield return new WaitForSeconds(2f);
            levelTextGameObjects[level].SetActive(false);
            levelLightGameObject.SetActive(false);

            yield return new WaitForSeconds(1f);



            //Endless Mode!!!!
            NextLevel();
            // From the next frame Update cycles the hue of the cubes and score text, replacing
            // endlessCubes and the endless score colours set below.
            endlessMode = true;
            GameController.setTunnelMaterialColour("_Color", myEndless);
            GameController.setCubeMaterialColour("_Color", endlessCubes);
            GameController.setScoreTextColour(endlessScore, endlessHighScore);
            GameController.setBackgroundColor(endlessBG);
            audioC.PlayOneShot(gong);
            yield return new WaitForSeconds(2f);
            GameController.audioSource.volume += 0.35f;
            levelTextGameObjects[level].SetActive(false);
            levelLightGameObject.SetActive(false);

            // Hands over to the endless episode chain, which keeps itself going because each
            // episode calls selectNextEP at its end.
            selectNextEP();
            yield break;
        }
        yield break;
    }

    //used to spawn in plus patterns
    private void spawnPlus()
    {
        // Each call draws one row of a plus: slot plusRand, then plusRand − 1 to plusRand + 1,
        // then plusRand again. With plusRand 6 the rows are 6; 5, 6, 7; 6.
        if (plusStep == 0)
        {
            activateCubeQuickly(plusRand);
        }
        else if (plusStep == 1)
        {
            for (int i = plusRand - 1; i <= plusRand + 1; i++)
            {
                activateCubeQuickly(i);
            }
        }
        else if (plusStep == 2)
        {
            activateCubeQuickly(plusRand);
            // Set to −1 so the increment below brings it back to 0. A new centre is drawn for the
            // next plus.
            plusStep = -1;
            plusRand = Random.Range(2, 15);
        }
        plusStep++;
    }

    IEnumerator plusPatternRoutine(int numOfPlusses)
    {

        // Each burst invokes spawnPlus every 0.03 s for 0.09 s, about the three calls one plus
        // needs, then pauses 0.25 s. plusStep is not reset here, so the phase continues from the
        // previous burst.
        for (int i = 0; i < numOfPlusses; i++)
        {
            InvokeRepeating("spawnPlus", 0.03f, 0.03f);

            yield return new WaitForSeconds(0.09f);

            CancelInvoke("spawnPlus");

            yield return new WaitForSeconds(0.25f);
        }
    }

    //used for line set
    private void SpawnLinePattern()
    {

        // The reset is checked before drawing. lineCube1 values 7 to 29 draw, and 30 restarts the
        // pattern at 1 and 16.
        if (lineCube1 > 29)
        {
            lineCube1 = 1;
            lineCube2 = 16;
        }
        // Calls 1 to 4 move the pair inward, drawing 2 and 15, then 3 and 14, 4 and 13, and 5 and
        // 12.
        if (lineCube1 < 5)
        {
            lineCube1++;
            lineCube2--;
            activateCubeQuickly(lineCube1);
            activateCubeQuickly(lineCube2);
        }
        else if (lineCube1 == 5)
        {
            // Call 5 draws slots 5, 6, 11 and 12 together and jumps the counter to 7.
            activateCubeQuickly(5);
            activateCubeQuickly(6);
            activateCubeQuickly(12);
            activateCubeQuickly(11);
            lineCube1 += 2;
        }
        else if (lineCube1 >= 7 && lineCube1 <= 30)
        {
            // From 7 on, each call draws the fixed pair 7 and 10, except at 28, where only 10 is
            // drawn. That gives 23 such calls before the reset, for 28 calls per pass.
            if (lineCube1 != 28)
            {
                activateCubeQuickly(7);
            }
            activateCubeQuickly(10);
            lineCube1++;
        }
    }

    IEnumerator SpawnLineRoutine()
    {
        // Invokes every 0.03 s for 1.06 s. One 28-call pass of the pattern takes about 0.84 s at
        // that rate.
        InvokeRepeating("SpawnLinePattern", 0.03f, 0.03f);

        yield return new WaitForSeconds(1.06f);
        CancelInvoke("SpawnLinePattern");

    }

    //used for diamond set
    private void SpawnDiamondShape()
    {
        // Seven calls make one diamond. After the last one the pair goes back to 7 and 10, and
        // diamondStep stays at 7 so the later calls draw nothing until SpawnDiamond resets it.
        if (diamondStep == 7)
        {
            cube1 = 7;
            cube2 = 10;
        }
        // Steps 0 and 1 widen the pair to 6 and 11, then 5 and 12. Steps 2 to 4 repeat 5 and 12.
        // Steps 5 and 6 narrow it back to 6 and 11, then 7 and 10, so the seven rows outline a
        // diamond.
        if (diamondStep <= 6)
        {
            if (diamondStep < 2)
            {
                cube1--;
                cube2++;
            }
            else if (diamondStep >= 5)
            {
                cube1++;
                cube2--;
            }

            activateCubeQuickly(cube1);
            activateCubeQuickly(cube2);
            diamondStep++;
        }
    }

    //Create this so different amounts of diamonds can be spawned
    IEnumerator SpawnDiamond(int numOfDiamonds)
    {
        for (int i = 0; i < numOfDiamonds; i++)
        {
            // Reset per diamond so each one starts from 7 and 10 at step 0.
            resetDiamondClassVariables();
            // 0.1 s steps over 2 s give about 20 calls. Only the first seven draw anything; the
            // check diamondStep <= 6 blocks the rest until the counter is reset.
            InvokeRepeating("SpawnDiamondShape", 0.1f, 0.1f);

            yield return new WaitForSeconds(2f);

            CancelInvoke("SpawnDiamondShape");

            // With this pause, SpawnDiamond(n) lasts 4n s. Callers wait 2.5 s for one diamond,
            // which is after its drawing has finished.
            yield return new WaitForSeconds(2f);
        }
    }

    //spawns a single cube at a random position
    private void SpawnRandomCubes()
    {
        // The guard stops repeating invokes from spawning after a loss or before the game has
        // started.
        if (!LoseGame.loseGame && GameController.gameStarted)
        {
            // Int Random.Range excludes 16, so the slot is 2 to 15.
            int rand = Random.Range(2, 16);
            activateCubeQuickly(rand);
        }
    }

    //spawns a full ring of cubes leaving a gap at a random position
    private void SpawnSingleEntries()
    {
        if (!LoseGame.loseGame && GameController.gameStarted)
        {
            // The gap position is drawn from 3 to 13.
            int gap = Random.Range(3, 14);
            for (int cubeNum = 1; cubeNum <= 16; cubeNum++)
            {
                if (cubeNum == gap)
                {
                    cubeNum++;
                }
                else
                {
                    activateCubeQuickly(cubeNum);
                }
            }
        }
    }

    //used for zigzag sets
    private void SpawnZig()
    {
        // Draws slots 1 to 12 once each. Later calls do nothing until SpawnZigZag resets
        // zigPosition.
        if (zigPosition >= 1 && zigPosition <= 12)
        {
            activateCubeQuickly(zigPosition);
            zigPosition++;
        }
    }

    private void SpawnZag()
    {
        // Mirrors SpawnZig, going down from 16 to 5.
        if (zagPosition >= 5 && zagPosition <= 16)
        {
            activateCubeQuickly(zagPosition);
            zagPosition--;
        }

    }
    //Create this so different amounts of zigzags can be spawned
    IEnumerator SpawnZigZag(int numberOfZigZags)
    {

        // Each zigzag runs the zig for ZZRate seconds and then the zag for ZZRate seconds, so n
        // zigzags take 2 × n × ZZRate. At ZZRate 2 one zigzag takes 4 s. A smaller ZZRate shortens
        // the idle time after each 0.75 s sweep.
        for (int i = 0; i < numberOfZigZags; i++)
        {
            InvokeRepeating("SpawnZig", 0.2f, secondsBetweenCubes);

            //TIME the current position should be at the middle
            yield return new WaitForSeconds(ZZRate);
            CancelInvoke("SpawnZig");
            // Reset after cancelling so the next zig starts again from slot 1.
            zigPosition = 1;

            InvokeRepeating("SpawnZag", 0.2f, secondsBetweenCubes);
            yield return new WaitForSeconds(ZZRate);

            CancelInvoke("SpawnZag");
            zagPosition = 16;
        }
    }

    //use to call sets that are ordered. Not random
    private void activateCubeQuickly(int cubeNum)
    {
        // cubeNum indexes CreatePositions' arrays directly. The callers here pass slots from 1 to
        // 16.
        cubePosition = CreatePositions.cubePositions[cubeNum];
        cubeRotation = CreatePositions.cubeRotations[cubeNum];
        // Keeps the slot's x and y and places the cube at the camera's current z minus
        // cubeDistanceFromCamera.
        CubePool.ActivateCube(new Vector3(cubePosition.x, cubePosition.y, cameraObject.transform.position.z - cubeDistanceFromCamera), cubeRotation);
    }


    //used when restarting the level to make sure straight away the cubes are correct in diamond mode.
    public static void resetDiamondClassVariables()
    {
        cube1 = 7;
        cube2 = 10;
        diamondStep = 0;
    }

    //used when restarting the level to make sure straight away the cubes are correct in zigzag mode.
    public static void resetZZClassVariables()
    {
        zigPosition = 1;
        zagPosition = 16;
    }

    //used to make sure line mode is correctly set after restarting. 
    public static void resetLineClassVariables()
    {
        lineCube1 = 1;
        lineCube2 = 16;
    }

    //This is used after an episode point is cleared.
    public void selectNextEP()
    {

        int i = Random.Range(1, 7);//goes from 1-6
        // Cancels every pending invoke on this behaviour, so a pattern still repeating from the
        // previous episode stops. Running coroutines are not touched.
        CancelInvoke();

        // Each episode ends by calling this method again, so endless mode is an unbounded random
        // chain. It stops only when Update calls StopAllCoroutines after a loss.
        switch (i)
        {
            case 1:
                StartCoroutine(EP1());
                break;
            case 2:
                StartCoroutine(EP2());
                break;
            case 3:
                StartCoroutine(EP3());
                break;
            case 4:
                StartCoroutine(EP4());
                break;
            case 5:
                StartCoroutine(EP5());
                break;
            case 6:
                StartCoroutine(EP6());
                break;
        }
    }

    IEnumerator EP1()
    {
        InvokeRepeating("SpawnRandomCubes", randomCubeRate, randomCubeRate);
        yield return new WaitForSeconds(10f);
        CancelInvoke("SpawnRandomCubes");
        // At 0.1 s a 10 s burst spawns about 100 cubes; after one reduction to 0.095 it spawns
        // about 105.
        reduceRandomCubeRate();
        yield return new WaitForSeconds(1f);

        //Laser Cubes!
        StartCoroutine(plusPatternRoutine(20));
        yield return new WaitForSeconds(7.75f);
        StopCoroutine(plusPatternRoutine(20));
        yield return new WaitForSeconds(0.5f);


        //Zig ZAG
        StartCoroutine(SpawnZigZag(1));
        yield return new WaitForSeconds(3.75f);
        StopCoroutine(SpawnZigZag(1));
        reduceZZRate();
        yield return new WaitForSeconds(0.75f);
        selectNextEP();
    }
    IEnumerator EP2()
    {

        InvokeRepeating("SpawnRandomCubes", randomCubeRate, randomCubeRate);
        yield return new WaitForSeconds(5f);
        CancelInvoke("SpawnRandomCubes");
        reduceRandomCubeRate();
        yield return new WaitForSeconds(0.5f);

        //diamond
        StartCoroutine(SpawnDiamond(1));
        yield return new WaitForSeconds(2.5f);
        StopCoroutine(SpawnDiamond(1));

        //single entries
        InvokeRepeating("SpawnSingleEntries", 1, singleEntryRate); //2
        yield return new WaitForSeconds(5.5f);
        CancelInvoke("SpawnSingleEntries");
        reduceSingleEntryRate();
        yield return new WaitForSeconds(0.75f);
        selectNextEP();
    }

    IEnumerator EP3()
    {
        // The reset makes each line start from its first row.
        resetLineClassVariables();

        StartCoroutine(SpawnLineRoutine());
        yield return new WaitForSeconds(1.5f);
        StopCoroutine(SpawnLineRoutine());
        yield return new WaitForSeconds(0.5f);

        StartCoroutine(plusPatternRoutine(20));
        yield return new WaitForSeconds(7.75f);
        StopCoroutine(plusPatternRoutine(20));

        InvokeRepeating("SpawnSingleEntries", 1, singleEntryRate); //2
        yield return new WaitForSeconds(5.5f);
        CancelInvoke("SpawnSingleEntries");
        reduceSingleEntryRate();
        yield return new WaitForSeconds(0.75f);
        selectNextEP();
    }

    IEnumerator EP4()
    {

        StartCoroutine(SpawnDiamond(1));
        yield return new WaitForSeconds(2.5f);
        StopCoroutine(SpawnDiamond(1));
        resetLineClassVariables();

        StartCoroutine(SpawnLineRoutine());
        yield return new WaitForSeconds(1.5f);
        StopCoroutine(SpawnLineRoutine());
        yield return new WaitForSeconds(0.75f);


        StartCoroutine(SpawnZigZag(1));
        yield return new WaitForSeconds(3.75f);
        StopCoroutine(SpawnZigZag(1));
        reduceZZRate();
        yield return new WaitForSeconds(0.75f);
        selectNextEP();
    }

    IEnumerator EP5()
    {
        StartCoroutine(SpawnDiamond(1));
        yield return new WaitForSeconds(2.5f);
        StopCoroutine(SpawnDiamond(1));
        yield return new WaitForSeconds(0.75f);

        StartCoroutine(SpawnZigZag(1));
        yield return new WaitForSeconds(3.75f);
        StopCoroutine(SpawnZigZag(1));
        reduceZZRate();
        // The plus burst starts straight after the zigzag, with no pause between them.
        StartCoroutine(plusPatternRoutine(20));
        yield return new WaitForSeconds(7.75f);
        StopCoroutine(plusPatternRoutine(20));
        yield return new WaitForSeconds(0.75f);
        selectNextEP();
    }

    IEnumerator EP6()
    {
        resetLineClassVariables();
        StartCoroutine(SpawnLineRoutine());
        yield return new WaitForSeconds(1.5f);
        StopCoroutine(SpawnLineRoutine());

        InvokeRepeating("SpawnRandomCubes", randomCubeRate, randomCubeRate);
        yield return new WaitForSeconds(5f);
        CancelInvoke("SpawnRandomCubes");
        reduceRandomCubeRate();

        InvokeRepeating("SpawnSingleEntries", 1, singleEntryRate); //2
        yield return new WaitForSeconds(5.5f);
        CancelInvoke("SpawnSingleEntries");
        reduceSingleEntryRate();
        yield return new WaitForSeconds(0.75f);
        selectNextEP();
    }

    public static void resetCubeRateVariables()
    {
        // Restores the starting rates used by the first endless episode.
        randomCubeRate = 0.1f;
        singleEntryRate = 2f;
        ZZRate = 2f;
    }

    public void reduceRandomCubeRate()
    {
        //lower number = faster cubes
        if (randomCubeRate > 0.075f)
        {
            // About five steps from 0.1 bring the rate near 0.075, where the check stops further
            // reduction.
            randomCubeRate = randomCubeRate - 0.005f;
        }
        print("RandomCube Rate: " + randomCubeRate);
    }

    public void reduceZZRate()
    {
        //lower number = faster cubes
        if (ZZRate > 1.35f)
        {
            // Seven steps from 2 reach 1.3: at 1.4 the check still passes, and at 1.3 it no longer
            // does.
            ZZRate = ZZRate - 0.1f;
        }
        print("ZZ Rate: " + ZZRate);
    }

    public void reduceSingleEntryRate()
    {
        //lower number = faster cubes
        if (singleEntryRate > 1.61f)
        {
            // Four steps from 2 reach 1.6, which is below the 1.61 limit.
            singleEntryRate = singleEntryRate - 0.1f;
        }
        print("SE Rate: " + singleEntryRate);
    }
}
