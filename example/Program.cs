// The host's part, played on the engine stand-in: builds the game's one scene as the Unity editor
// would hold it, runs the player loop at 60 frames per second of game time and takes commands from
// standard input, one a line, printing after each what the screen shows; sounds and the scripts'
// messages print as they come.
//
// The geometry: the tunnel moves toward -z and carries the ball 5 ahead of the camera; cubes and
// coins appear 40 ahead of the camera and stand still, items come toward the ball. The 16 cube faces
// lie across the ball's path from x -7.5 to 7.5, so the ball at x 0 meets cubes at faces 8 and 9;
// the item and coin faces lie just beside them, at x 10 to 11.1, where a ball steered clear of the
// cubes picks them up.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// These are the names that press and hold accept. Each goes to Input.Set as it stands, so it
    /// has to match a KeyCode name or a button name read through GetButtonDown.
    /// </summary>
    static readonly string[] Keys = { "R", "LeftArrow", "RightArrow", "ButtonA", "Tap" };
    /// <summary>
    /// Holds every object made by Canvas, in build order; Status prints the names of those that are
    /// active at that moment.
    /// </summary>
    static readonly List<GameObject> canvases = new List<GameObject>();
    /// <summary>
    /// Filled in the order LEVEL 1 to ENDLESS MODE. Status shows only the first active label, so if
    /// two were active the earlier one in this list is shown.
    /// </summary>
    static readonly List<Text> levelTexts = new List<Text>();
    static GameObject normalCamera, ball;
    static Text scoreText, highScoreText, rotationText;
    static Light mainLight;
    static Renderer tunnelRenderer, cubeRenderer;

    static void Main()
    {
        // Build must come first. Until Engine.Load sets loaded, Behaviour.Refresh returns at once,
        // so no Awake or OnEnable runs on a half-made scene; Load then wakes every behaviour in
        // the order it was added.
        Build();
        Engine.Load();
        normalCamera.GetComponent<AudioSource>().Play();
        string line;
        // The loop stops at the end of input or on a line reading quit. Spaces around a line are
        // ignored both for quit and for skipping blank lines.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim() == "")
                continue;
            // Empty entries are dropped, so repeated spaces do not make extra words. The status
            // line prints only after a command that ran.
            if (Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
                Status();
            else
                Console.WriteLine("error: unknown command or bad number: " + line.Trim());
        }
    }

    static bool Run(string[] words)
    {
        float number = 0;
        // The last word is parsed for every command, whether or not it uses a number. The
        // invariant culture makes the dot the decimal sign, and the finiteness test turns away NaN
        // and infinities.
        bool isNumber = float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out number) && float.IsFinite(number);
        // press holds for exactly one frame. hold holds at least one frame, so hold R 0 acts like
        // press. head takes negative angles because the eulerAngles setter wraps them, so head -30
        // gives 330. wait 0 plays no frame but still prints the status.
        if (words[0] == "press" && words.Length == 2 && Keys.Contains(words[1]))
            Hold(words[1], 1);
        else if (words[0] == "hold" && words.Length == 3 && Keys.Contains(words[1]) && isNumber && number >= 0)
            Hold(words[1], Math.Max(1, Frames(number)));
        else if (words[0] == "head" && words.Length == 2 && isNumber)
            normalCamera.transform.eulerAngles = new Vector3(0, number, 0);
        else if (words[0] == "wait" && words.Length == 2 && isNumber && number >= 0)
            Play(Frames(number));
        else
            return false;
        return true;
    }

    /// <summary>
    /// Rounds to the nearest whole frame at 60 a second: 0.5 s gives 30 frames, 0.01 s gives 0.6
    /// and so 1, and 0.005 s gives 0.3 and so 0.
    /// </summary>
    static int Frames(float seconds)
    {
        return (int)Math.Round(seconds / Engine.FrameTime);
    }

    /// <summary>
    /// The key counts as newly down only on the first of these frames, because Input.BeginFrame
    /// takes the held keys that were not held in the previous frame. It is released with no frame
    /// in between, so a press straight after this one finds the key in the previous frame's set and
    /// gives no key-down. A wait of one frame between the two lets it count.
    /// </summary>
    static void Hold(string key, int frames)
    {
        Input.Set(key, true);
        Play(frames);
        Input.Set(key, false);
    }

    static void Play(int frames)
    {
        // Each Engine.Frame adds FrameTime times timeScale to game time. While paused, frames
        // still pass and Update still runs, but time stands still.
        for (int i = 0; i < frames; i++)
            Engine.Frame();
    }

    /// <summary>
    /// Prints one line: the first active level text, the active canvas names joined by commas, a
    /// dash wherever there is nothing to show, the ball's world x and the counts of active pooled
    /// objects. Colors are written as hex, with alpha only for the cube, and " paused" is added
    /// when timeScale is 0.
    /// </summary>
    static void Status()
    {
        var shown = levelTexts.FirstOrDefault(t => t.gameObject.activeInHierarchy);
        var active = canvases.Where(c => c.activeInHierarchy).Select(c => c.name).ToArray();
        Vector3 view = normalCamera.transform.position;
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
            "t={0:F2} score=\"{1}\" best=\"{2}\" canvas={3} level={4} ball={5:F2} cubes={6} items={7} coins={8} light={9},{10:F2} sky={11} tunnel={12} cube={13} music={14:F2} tag={15} speed={16} rotation=\"{17}\" camera={18:F2},{19:F2},{20:F2}{21}",
            Time.time, scoreText.text, highScoreText.text, active.Length == 0 ? "-" : string.Join(",", active),
            shown == null ? "-" : "\"" + shown.text + "\"", ball.transform.position.x, Count(CubePool.cubes), Count(ItemPool.items),
            Count(CoinPool.coins), Hex(mainLight.color, false), mainLight.intensity, Hex(normalCamera.GetComponent<Camera>().backgroundColor, false),
            Hex(tunnelRenderer.material.color, false), Hex(cubeRenderer.sharedMaterial.color, true), normalCamera.GetComponent<AudioSource>().volume,
            ball.tag, CameraController.speed, rotationText.text, view.x, view.y, view.z, Time.timeScale == 0 ? " paused" : ""));
    }

    static int Count(GameObject[] pool)
    {
        // A pool whose array is still null counts as 0. Pooled objects that are inactive in the
        // hierarchy are not counted.
        return pool == null ? 0 : pool.Count(o => o.activeInHierarchy);
    }

    static string Hex(Color color, bool withAlpha)
    {
        // Each channel is clamped to 0..1, scaled to 0..255 and rounded half to even: 0.5 gives
        // 127.5, which rounds to 128 and is written 80.
        Func<float, string> part = v => ((int)Math.Round(Mathf.Clamp01(v) * 255)).ToString("X2");
        return "#" + part(color.r) + part(color.g) + part(color.b) + (withAlpha ? part(color.a) : "");
    }

    static Color Html(string html)
    {
        // The success flag is dropped; every call here passes a fixed #RRGGBB string.
        ColorUtility.TryParseHtmlString(html, out Color color);
        return color;
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var made = new GameObject(name);
        if (parent != null)
            made.transform.parent = parent.transform;
        // Set after parenting, so x, y and z are world coordinates; the position setter turns them
        // into an offset from the parent.
        made.transform.position = new Vector3(x, y, z);
        return made;
    }

    static Renderer Paint(GameObject target, string html)
    {
        var renderer = target.AddComponent<Renderer>();
        // Each call makes its own Material, so objects painted the same color still share no
        // material.
        renderer.sharedMaterial = new Material(Shader.Find("Standard")) { color = Html(html) };
        return renderer;
    }

    static AudioSource Sound(GameObject target, string clip)
    {
        var source = target.AddComponent<AudioSource>();
        source.clip = new AudioClip(clip);
        return source;
    }

    static Text Label(string name, GameObject parent, string text, string html = "#000000")
    {
        var label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        label.color = Html(html);
        return label;
    }

    static GameObject Canvas(string name, string text)
    {
        var canvas = Make(name);
        // The label is a child named after the canvas with Text added, so hiding the canvas hides
        // its text as well.
        Label(name + "Text", canvas, text);
        canvases.Add(canvas);
        return canvas;
    }

    static GameObject Faces(string name, int count, Func<int, float> x, float xRotation)
    {
        var faces = Make(name);
        // Faces are numbered from 1 and named after their parent, with y and z at 0; only x comes
        // from the function. For example, item face 5 sits at 9.9 + 0.5 = 10.4.
        for (int face = 1; face <= count; face++)
            Make(name + face, faces, x(face)).transform.eulerAngles = new Vector3(xRotation, 0, 0);
        return faces;
    }

    static void Build()
    {
        // Screen: canvases, texts and lights.
        Canvas("StartGameCanvas", "Press R to play");
        var scoreCanvas = Canvas("ScoreCanvas", "");
        scoreText = Label("ScoreText", scoreCanvas, "0 m", "#D00063");
        highScoreText = Label("HighScoreText", scoreCanvas, "0 m", "#340000");
        Canvas("PlayAgainCanvas", "Press R to play again");
        Canvas("ResumeGameCanvas", "Paused: press R to resume");
        Canvas("TurnHeadIcon", "Turn your head to steer");
        rotationText = Label("RotationText", null, "");
        var lightObject = Make("MainLight");
        lightObject.tag = "mainLight";
        mainLight = lightObject.AddComponent<Light>();
        mainLight.color = Html("#FFC8DC");
        var levelLight = Make("LevelLight");
        levelLight.AddComponent<Light>();
        // Starts inactive, so PlaceCubes is handed it by reference; Find and FindWithTag skip
        // inactive objects.
        levelLight.SetActive(false);
        var levelText = Make("LevelText");
        // The fanfare source sits on the parent of all seven level labels.
        Sound(levelText, "fanfare");
        foreach (var text in new[] { "LEVEL 1", "LEVEL 2", "LEVEL 3", "LEVEL 4", "LEVEL 5", "FINISHED!", "ENDLESS MODE" })
            levelTexts.Add(Label(text, levelText, text, "#FFFFFF"));

        // World: camera, tunnel and ball.
        normalCamera = Make("NormalCamera");
        // The camera starts turned 180 degrees about y. The head command replaces the whole
        // rotation with (0, angle, 0), so head 180 brings back this view.
        normalCamera.transform.eulerAngles = new Vector3(0, 180, 0);
        normalCamera.AddComponent<Camera>().backgroundColor = Html("#FF9FBD");
        Sound(normalCamera, "music");
        normalCamera.AddComponent<Rigidbody>();
        var tunnel = Make("Tunnel");
        tunnelRenderer = Paint(tunnel, "#FF5279");
        // The back and front pieces are children at z plus and minus 100 from the tunnel, so they
        // follow the tunnel's position.
        var backTunnel = Make("BackTunnel", tunnel, 0, 0, 100);
        Paint(backTunnel, "#FF5279");
        var frontTunnel = Make("FrontTunnel", tunnel, 0, 0, -100);
        Paint(frontTunnel, "#FF5279");
        // As a child of the tunnel, the ball's world position follows the tunnel's as it moves.
        ball = Make("Ball", tunnel, 0, 0, 20);
        ball.tag = "Ball";
        // With physics stepping 50 times a second, drag 2 scales the ball's velocity by 1 - 2 ×
        // 0.02 = 0.96 each step.
        ball.AddComponent<Rigidbody>().drag = 2;
        // Overlaps are checked only for pairs where one collider has a Rigidbody. The ball's
        // Rigidbody is therefore what lets its touches with cubes, coins and items be reported.
        ball.AddComponent<Collider>();
        var particles = Make("BallParticles", ball);
        particles.AddComponent<ParticleSystem>();
        var steering = ball.AddComponent<BallController>();
        steering.cameraGameObject = normalCamera;
        steering.rotationText = rotationText;
        var follow = normalCamera.AddComponent<CameraController>();
        follow.tunnel = tunnel;
        follow.ball = ball;

        // Prefabs: the cube, the coin and the two items that Resources serves.
        var cube = Engine.Prefab(Make("Cube"));
        cube.AddComponent<Collider>();
        cubeRenderer = Paint(cube, "#1AFF07");
        // The clips go in public fields, which Engine.Clone copies into each clone.
        var lose = cube.AddComponent<LoseGame>();
        lose.invincibilityClip = new AudioClip("invincibility");
        lose.loseClip = new AudioClip("lose");
        cube.AddComponent<DisableCubes>().lifeTime = 2;
        var coin = Engine.Prefab(Make("Coin"));
        coin.AddComponent<Collider>().size = new Vector3(1.5f, 1.5f, 1.5f);
        coin.AddComponent<CoinController>().coinClip = new AudioClip("chime");
        coin.AddComponent<DisableCubes>().lifeTime = 3;
        // These are the names under which Resources.Load finds each item prefab, with each item's
        // tag and sound clip.
        foreach (var (resource, tag, clip) in new[] { ("SimpleYellow", "LightningBlock", "lightning"), ("SimpleBlue", "InvincibleSpeedBlock", "speed") })
        {
            var item = Engine.Prefab(Make(resource), resource);
            item.tag = tag;
            item.AddComponent<Collider>().size = new Vector3(1.5f, 1.5f, 1.5f);
            Sound(item, clip);
            // The tag picks the effect script: a lightning flash for LightningBlock, or a speed
            // boost wired to the ball's particles and the tunnel for the other item.
            if (tag == "LightningBlock")
                item.AddComponent<LightningFlash>();
            else
            {
                var boost = item.AddComponent<InvincibleSpeed>();
                boost.particleSystemGameObject = particles;
                boost.tunnel = tunnel;
            }
            item.AddComponent<ItemSpeed>().speed = 10;
            // Outlasts the 3.5 s boost that runs on a picked item.
            item.AddComponent<DisableCubes>().lifeTime = 5;
        }

        // Scripts, woken in this order: GameController finds ScoreText before MenuController hides
        // the score canvas.
        var game = Make("GameController").AddComponent<GameController>();
        // The score and high score are handed over as GameObjects, not as Text components.
        game.normalCamera = normalCamera;
        game.score = scoreText.gameObject;
        game.highScore = highScoreText.gameObject;
        game.ball = ball;
        game.tunnel = tunnel;
        game.backTunnel = backTunnel;
        game.frontTunnel = frontTunnel;
        game.cubePrefab = cube;
        Make("MenuController").AddComponent<MenuController>();
        var scoreObject = Make("ScoreController");
        var score = scoreObject.AddComponent<ScoreController>();
        score.mainScoreText = scoreText;
        score.mainHighScoreText = highScoreText;
        Sound(scoreObject, "record");
        var placer = Make("CubePlacer");
        // PlaceCubes and PlaceItems share the one CubePlacer object.
        var cubes = placer.AddComponent<PlaceCubes>();
        cubes.cameraObject = normalCamera;
        cubes.levelText = levelText;
        cubes.levelLightGameObject = levelLight;
        cubes.ball = ball;
        cubes.gong = new AudioClip("gong");
        cubes.tada = new AudioClip("tada");
        var items = placer.AddComponent<PlaceItems>();
        items.itemDistanceFromCamera = 40;
        items.ball = ball;
        items.cameraObject = normalCamera;
        Make("CoinPlacer").AddComponent<PlaceCoins>().ball = ball;
        Make("CubePool").AddComponent<CubePool>().cube = cube;
        // ItemPool is given no prefab here.
        Make("ItemPool").AddComponent<ItemPool>();
        Make("CoinPool").AddComponent<CoinPool>().coin = coin;
        var cubeFaces = Faces("CubeFaces", 16, face => face - 8.5f, 0);
        // Each positions script is handed the parent whose children are its faces.
        cubeFaces.AddComponent<CreatePositions>().cubes = cubeFaces;
        // Turned so that ItemSpeed, moving them down their own up axis, sends items toward +z.
        var itemFaces = Faces("ItemFaces", 12, face => 9.9f + face * 0.1f, 270);
        itemFaces.AddComponent<CreateItemPositions>().items = itemFaces;
        // Coin faces use the same x as the item faces but are not turned.
        var coinFaces = Faces("CoinFaces", 12, face => 9.9f + face * 0.1f, 0);
        coinFaces.AddComponent<CreateCoinPositions>().coins = coinFaces;
    }
}
