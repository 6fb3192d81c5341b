using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Power-up that makes the ball tagged InvincibleSpeed for 3.5 seconds, turning the scene blue and
/// raising speed.
/// </summary>
public class InvincibleSpeed : MonoBehaviour 
{

	GameObject ball;
	AudioSource audioC;

	//PARTICLE SYSTEM APPLIED TO BALL
	public GameObject particleSystemGameObject;
	ParticleSystem mainParticleSystem;

	public GameObject tunnel;

	//COLOUR VARIABLES TO CHANGE SOME GAMEOBJECTS
	Color blueBG;
	Color blueScore;
	Color blueHighScore;

	void Awake()
	{
		audioC = this.GetComponent<AudioSource>();
		ball = GameObject.FindWithTag("Ball");
		mainParticleSystem = particleSystemGameObject.GetComponent<ParticleSystem>();

		blueBG = new Color();
		ColorUtility.TryParseHtmlString("#9FCBFF", out blueBG);

		blueScore = new Color();
		ColorUtility.TryParseHtmlString("#09808A", out blueScore);

		blueHighScore = new Color();
		ColorUtility.TryParseHtmlString("#00314A", out blueHighScore);

	}

	void OnTriggerEnter(Collider ball)
	{
		if(ball.tag == "Ball")
		{
			audioC.Play();
			// Started by string name, so renaming SpeedUp breaks this call silently.
			StartCoroutine("SpeedUp");
		}
	}

	void Update()
	{
		//SLOW DOWN AUDIO IF PAUSE AT BUTTON IS PRESSED, OTHERWISE AUDIO WILL PLAY WHEN AUDIO SHOULD BE PAUSED
		if(Time.timeScale == 0)
		{
			// Pitch 0 silences the pickup sound during pause, since the AudioSource is not
			// affected by timeScale.
			audioC.pitch = 0;
		}
		else
		{
			audioC.pitch = 1;
		}
	}

	IEnumerator SpeedUp()
	{
		//THIS IS TO CHECK WHETHER THE LEVEL SCORE VALUE HAS BEEN INCREASED DURING THE INVINCIBILITY - STOPS TRANSITION BUG
		int levelCheck = PlaceCubes.level;

		// The tag change makes LoseGame ignore cube hits while the boost lasts.
		ball.tag = "InvincibleSpeed";   


		//CHANGE CUBE COLOUR
		//change tunnel colour
		Color blue = new Color ();
		ColorUtility.TryParseHtmlString("#3799C1", out blue);

		GameController.switchCubeAlphaDuringSpeed();
		GameController.setTunnelMaterialColour("_Color", blue);

		GameController.setBackgroundColor(blueBG);

		GameController.setScoreTextColour(blueScore, blueHighScore);

		//THESE CHANGE THE VISUAL SPEED OF THE BALL
		// Result is discarded; the += inside raises playbackSpeed by 10.
		Mathf.Lerp (mainParticleSystem.playbackSpeed, mainParticleSystem.playbackSpeed += 10, 1);

		//INCREASE CAMERA SPEED - THIS ALSO CHANGES BALL SPEED - WHICH IS INTENTIONAL FOR THIS ITEM
		Mathf.Lerp(CameraController.speed, CameraController.speed = CameraController.speed + 16.5f, 1);

		yield return new WaitForSeconds(3.50f);

		ball.tag = "Ball";    

		if(PlaceCubes.level == levelCheck)
		{
			GameController.setTunnelMaterialColour("_Color", GameController.currentTunnelColor);

			GameController.setBackgroundColor(GameController.currentBGColor);

			GameController.setScoreTextColour(GameController.currentScoreColor, GameController.currentHighScoreColor);

		}

		//BACK TO ORIGINAL COLUURS
		GameController.switchCubeAlphaDuringSpeed();

		//original ball speed
		Mathf.Lerp (mainParticleSystem.playbackSpeed, mainParticleSystem.playbackSpeed -= 10, 1);
		
		//DECREASE CAMERA SPEED TO ORIGINAL SPEED
		Mathf.Lerp(CameraController.speed, CameraController.speed = CameraController.speed - 16.5f, 1);

	}
}
