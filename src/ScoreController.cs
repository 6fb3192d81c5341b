/*
 * Counts score while play runs, shows score and the stored high score, and writes a beaten high
 * score to PlayerPrefs. Both values are static, so other code can read them.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreController : MonoBehaviour {
    public static int score;
    private int incrementScore;
    public static int highScore;
    public Text mainScoreText;
    public Text mainHighScoreText;
    private AudioSource audioSource;
    private bool ableToGetNewHighScore;

    // Use this for initialization
    void Start () {
        audioSource = GetComponent<AudioSource> ();
        score = 0;
        DisplayScore ();
    }
    
    void FixedUpdate () {
        if (LoseGame.loseGame) {
            ableToGetNewHighScore = true;
        }
        
        if (!LoseGame.loseGame && GameController.gameStarted ) {
            incrementScore++;
            // Score rises only on odd ticks: ticks 1, 2 and 3 give score 1, 1 and 2.
            if (incrementScore % 2 != 0) {
                score++;
            }
            
            if (score > highScore) {
                // The flag is set only while the game is lost, so the sound plays once per beat
                // after a loss.
                if (ableToGetNewHighScore) {
                    audioSource.Play();
                    ableToGetNewHighScore = false;
                }
                PlayerPrefs.SetInt ("HighScore", score);
            }
            DisplayScore();
        }
    }
    void DisplayScore () {
        highScore = PlayerPrefs.GetInt ("HighScore");
        mainHighScoreText.text = highScore.ToString () + " m";
        mainScoreText.text = score.ToString () + " m";
    }
}
