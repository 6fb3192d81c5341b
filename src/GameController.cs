using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Static fields here are shared by other scripts, so Awake must run before any of them uses the
/// lights, renderers or text.
/// </summary>
public class GameController : MonoBehaviour 
{

	//THIS SCRIPT HANDLES MOST OF THE GAME FUNCTIONALITY ESPECIALLY REGARDING THE LEVEL MECHANICS

	GameObject lightGameObject;
	public static Light mainLight = null;

	public GameObject normalCamera;
	public static AudioSource audioSource;

	PlaceCubes placeCubes;
	BallController ballController;

	//USED FOR SETTING BACK TO ORIGINAL COLOUR AFTER BALL SPEED ITEM AFFECT WEARS OFF
	public static Color currentTunnelColor;
	public static Color currentBGColor;
	public static Color currentScoreColor;
	public static Color currentHighScoreColor;
	public GameObject score;
	public GameObject highScore;

	public GameObject ball;

	//THE THREE MAIN GAMEOBJECTS WITH TEXTURES THAT CAN CHANGE BASED ON CURRENT TEXTURE
	public GameObject tunnel;
	public GameObject backTunnel;
	public GameObject frontTunnel;

	//THIS WILL BE ASSIGNED TO THE OBJECTS ABOVE
	static Renderer tunnelRenderer;
	static Renderer backTunnelRenderer;
	static Renderer frontTunnelRenderer;

	public GameObject cubePrefab;
	public static Renderer cubePrefabRenderer;

	public static Text scoreText;
	public static Text highScoreText;

	public static Camera mainCamera;

	public static bool gameStarted;

	public static void setBackgroundColor(Color color)
	{
		mainCamera.backgroundColor = color;
	}

	public static void setScoreTextColour(Color scoreColor, Color highScoreColor)
	{
		scoreText.color = scoreColor;
		highScoreText.color = highScoreColor;
	}

	/// <summary>
	/// Finds scene objects by name and tag; a renamed object makes the lookup return null and later
	/// calls fail.
	/// </summary>
	void Awake()
	{
		//SETUP GAME OBJECT VARIABLES
		scoreText = GameObject.Find("ScoreText").GetComponent<Text>();
		highScoreText = GameObject.Find("HighScoreText").GetComponent<Text>();

		mainCamera = GameObject.Find("NormalCamera").GetComponent<Camera>();

		tunnelRenderer = tunnel.GetComponent<Renderer>();
		backTunnelRenderer = backTunnel.GetComponent<Renderer>();
		frontTunnelRenderer = frontTunnel.GetComponent<Renderer>();

		//USE SHADER SPECULAR BECAUSE IT PRODUCES REALLY NICE VIBRANT COLOURS
		tunnelRenderer.material.shader = Shader.Find("Specular");
		backTunnelRenderer.material.shader = Shader.Find("Specular");
		frontTunnelRenderer.material.shader = Shader.Find("Specular");

		cubePrefabRenderer = cubePrefab.GetComponent<Renderer>();

		lightGameObject = GameObject.FindWithTag("mainLight");
		mainLight = lightGameObject.GetComponent<Light>();

		ballController = GameObject.Find("Ball").GetComponent<BallController>();
		// Ball stays disabled until StartGame or PlayAgain turns it on.
		ballController.enabled = false;

		placeCubes = GameObject.Find("CubePlacer").GetComponent<PlaceCubes>();

		audioSource = normalCamera.GetComponent<AudioSource>();
	}

	public static void setTunnelMaterialColour(string shader, Color color)
	{
		tunnelRenderer.material.SetColor(shader, color);
		backTunnelRenderer.material.SetColor(shader, color);
		frontTunnelRenderer.material.SetColor(shader, color);
	}

	public static void setCubeMaterialColour(string shader, Color color)
	{
		// An alpha below 1 means the invincibility transparency is active, so the new colour keeps
		// that reduced alpha.
		if(cubePrefabRenderer.sharedMaterial.color.a != 1)
		{
			//DONT WANT CUBES TO BE SAME COLOUR AS THE TUNNEL OR BALL
			color.a -= 0.4f;
		}
			
		// sharedMaterial changes the prefab material itself, so every pooled cube using it changes
		// at once.
		cubePrefabRenderer.sharedMaterial.SetColor(shader, color);
	}

	//CURRENTLY ONLY BEING USED DURING THE INVINCIBILITY POWER-UP
	public static void switchCubeAlphaDuringSpeed()
	{
		float cubeAlpha = cubePrefabRenderer.sharedMaterial.color.a;
		Color cubeTransparentColour = cubePrefabRenderer.sharedMaterial.color;

		print (cubeAlpha);

		//MAKE CUBE LOOK TRANSPARENT
		if(cubeAlpha == 1)
		{
			cubeTransparentColour.a -= 0.4f;
			//MAKES CUBE COLOUR TRANSPARENT, RGB IS UNCHANGED
			cubePrefabRenderer.sharedMaterial.color = cubeTransparentColour;
		}
		//BACK TO ORIGINAL COLOUR
		else
		{
			cubeTransparentColour.a += 0.4f;
			//MAKES CUBE COLOUR LOOK AS ITS BEEN UNCHANGED, RBG IS UNSCHANGED
			cubePrefabRenderer.sharedMaterial.color = cubeTransparentColour;
		}
	}

	void Update()
	{
		// One button does different things by state: restart after a lose, start before the first
		// game, otherwise toggle pause.
		if(LoseGame.loseGame == true)
		{
			if(Input.GetButtonDown("ButtonA") || Input.GetKeyDown(KeyCode.R) || Input.GetButtonDown("Tap"))
			{
				EventManager.onPlayGame();
				PlayAgain ();
			}
		}
		else if(LoseGame.loseGame == false && gameStarted == false)
		{
			if(Input.GetButtonDown("ButtonA") || Input.GetKeyDown(KeyCode.R) || Input.GetButtonDown("Tap"))
			{
				EventManager.onPlayGame();
				StartGame ();
			}
		}
		else if(LoseGame.loseGame == false)
		{
			if(Input.GetButtonDown("ButtonA") || Input.GetKeyDown(KeyCode.R) || Input.GetButtonDown("Tap"))
			{
				// Exact comparison works because only Pause and Resume set timeScale, to 0 and 1.
				if(Time.timeScale == 1 )
				{
					Pause();
				}
				else if(Time.timeScale == 0)
				{
					Resume();
				}
			}
		}


		// Remembers the colours only while no speed boost is active, so the boost can restore the
		// pre-boost look.
		if(ball.tag != "InvincibleSpeed")
		{
			currentTunnelColor = tunnelRenderer.material.GetColor("_Color");
			currentBGColor = mainCamera.backgroundColor;
			currentScoreColor = score.GetComponent<Text>().color;
			currentHighScoreColor = highScore.GetComponent<Text>().color;
		}
	}

	public void StartGame()
	{
		//CHANGE TO WHITE LIGHT
		mainLight.color = Color.Lerp(mainLight.color, Color.white, 1);

		//HIDE START GAME CANVAS
		MenuController.startGameCanvas.SetActive (false);

		ScoreController.score = 0;
		gameStarted = true;
		ballController.enabled = true;
	}

	public void PlayAgain()
	{
		//CHANGE TUNNEL COLOUR BACK TO THIS COLOUR
		Color tunnelOriginalColour = tunnelRenderer.material.color;
		// The parse overwrites the value read from the material; the read only matters if parsing
		// fails.
		ColorUtility.TryParseHtmlString("#FF5279", out tunnelOriginalColour);
		setTunnelMaterialColour("_Color", tunnelOriginalColour);
		
		//CHANGE CUBE COLOUR BACK TO THIS GREEN
		Color cubeOriginalColourGreen = new Color();
		ColorUtility.TryParseHtmlString("#1AFF07", out cubeOriginalColourGreen);
		setCubeMaterialColour("_Color", cubeOriginalColourGreen);
		
		//CHANGE SCORE TEXT COLOUR
		Color scoreOriginalColour = new Color();
		ColorUtility.TryParseHtmlString("#D00063", out scoreOriginalColour);
		
		Color highScoreOriginalColour = new Color();
		ColorUtility.TryParseHtmlString("#340000", out highScoreOriginalColour);
		
		setScoreTextColour(scoreOriginalColour, highScoreOriginalColour);
		
		//CHANGE BACKGROUND TO THIS COLOUR
		Color originalBackground = new Color();
		ColorUtility.TryParseHtmlString("#FF9FBD", out originalBackground);
		setBackgroundColor(originalBackground);

		#region Status
		//UP AUDIO VOLUME
		// Each play again raises the volume by 0.25, balancing the 0.25 taken off on a lose. The
		// Lerp with t = 1 returns the new value unchanged.
		audioSource.volume = Mathf.Lerp(audioSource.volume, audioSource.volume += 0.25f, 1);


		//WHITE LIGHT
		mainLight.color = Color.Lerp(mainLight.color, Color.white, 1);
		
		LoseGame.loseGame = false;
		MenuController.playAgainCanvas.SetActive(false);


		// Restores the base camera speed for a new run.
		CameraController.speed = 25;

		placeCubes.enabled = true;
		ballController.enabled = true;
		ScoreController.score = 0;

		//ZZ CLASS VARIABLES
		PlaceCubes.endlessMode = false;
		// Clears endless mode and the cube rate so a new run starts at the first difficulty.
		PlaceCubes.resetCubeRateVariables();
		#endregion Status
	}

	public void Pause()
	{
		//DIM THE LIGHT ON THE GROUND AND CAMERA FOR PAUSING
		// Pause lowers intensity by 0.4 and volume by 0.25; Resume adds the same amounts back, so
		// the two must stay paired.
		mainLight.intensity = Mathf.Lerp(mainLight.intensity, mainLight.intensity -= 0.4f, 1);

		audioSource.volume = Mathf.Lerp(audioSource.volume, audioSource.volume -= 0.25f, 1);

		// A timeScale of 0 stops timed movement and WaitForSeconds coroutines until Resume.
		Time.timeScale = 0;

		MenuController.resumeGameCanvas.SetActive(true);
	}

	public void Resume()
	{
		//BRIGHTEN THE LIGHT ON THE GROUND AND CAMERA FOR RESUMING
		mainLight.intensity = Mathf.Lerp(mainLight.intensity, mainLight.intensity += 0.4f, 1);

		audioSource.volume = Mathf.Lerp(audioSource.volume, audioSource.volume += 0.25f, 1);

		Time.timeScale = 1;

		MenuController.resumeGameCanvas.SetActive(false);
	}
}
