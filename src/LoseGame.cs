using UnityEngine;

/// <summary>
/// Cube trigger that ends the run when the normal ball touches it; a boosted ball only plays a
/// sound.
/// </summary>
public class LoseGame : MonoBehaviour 
{

	BallController ballController;

	//CAUGHT BY INVINCIBLE BALL SPEED ITEM
	public AudioClip invincibilityClip;
	//CAUGHT BY CUBE
	public AudioClip loseClip;

	GameObject normalCamera;
	AudioSource musicSource;

	public static bool loseGame = false;

	void Awake()
	{
		//GAME OBJECT REFENCES
		ballController = GameObject.FindWithTag("Ball").GetComponent<BallController>();
		normalCamera = GameObject.Find("NormalCamera");
		musicSource = normalCamera.GetComponent<AudioSource>();
	}

	void OnTriggerEnter(Collider ball)
	{
		if(ball.tag == "Ball")
		{
			//BOOLEAN USED IN OTHER CLASSES TO REFER TO THE CURRENT STATUS OF THE GAME
			loseGame = true;

			ballController.enabled = false;

			CubePool.DeactivateAllCubes();

			ItemPool.DeactivateAllItems();

			CoinPool.DeactivateAllCoins();

			//SET LIGHT COLOUR TO DARK GRAY SHADE
			Color newColor = new Color();
			ColorUtility.TryParseHtmlString("#454545", out newColor);
			GameController.mainLight.color = Color.Lerp(GameController.mainLight.color, newColor, 1);

			//LOWERS THE VOLUME ON THE MUSIC
			// Takes 0.25 off the music volume; PlayAgain adds it back.
			musicSource.volume = Mathf.Lerp(musicSource.volume, musicSource.volume -= 0.25f, 1);

			//PLAY AUDIO
			AudioSource.PlayClipAtPoint(loseClip, this.gameObject.transform.position);

			//THIS TELLS PLACECUBES CLASS TO INITIATE LOSE INVOCATIONS
			PlaceCubes.resetZZClassVariables();

			//STOPS ITEMS BEING PLACED WHEN BALL ENCOUNTERS OBSTACLE
			PlaceItems script = GameObject.Find("CubePlacer").GetComponent<PlaceItems>();
			// Stops the repeating invokes on PlaceItems so no items spawn after the lose.
			script.CancelInvoke();

			
		}
		else if(ball.tag == "InvincibleSpeed")
		{
			AudioSource.PlayClipAtPoint(invincibilityClip, this.gameObject.transform.position);
		}
	}
}
