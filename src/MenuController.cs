/*
 * Looks up the UI canvases by name at startup into static fields that other scripts use, and hides
 * all of them except the start canvas. Each frame it shows the play-again canvas after a loss and
 * the score canvas once a game has started.
 */
using UnityEngine;

public class MenuController : MonoBehaviour {

	public static GameObject playAgainCanvas;
	public static GameObject startGameCanvas;

	public static GameObject resumeGameCanvas;
	public static GameObject scoreCanvas;

    public static GameObject turnHeadIcon;

	void Awake()
	{
		//SETUP VARIABLES FOR GAMEOBJECT CANVAS
		startGameCanvas = GameObject.Find("StartGameCanvas");
		playAgainCanvas = GameObject.Find("PlayAgainCanvas");
		resumeGameCanvas = GameObject.Find("ResumeGameCanvas");
		scoreCanvas = GameObject.Find("ScoreCanvas");

        //VR MODE
        turnHeadIcon = GameObject.Find("TurnHeadIcon");
        turnHeadIcon.SetActive(false);

		scoreCanvas.SetActive(false);
		playAgainCanvas.SetActive(false);
		resumeGameCanvas.SetActive(false);
	}

	void Update()
	{
		//SHOW PLAY AGAIN CANVAS
		if(LoseGame.loseGame == true)
		{
			playAgainCanvas.SetActive(true);
		}

		//SHOW SCORE CANVAS
		if(GameController.gameStarted == true)
		{
			scoreCanvas.SetActive(true);
		}
	}
}
