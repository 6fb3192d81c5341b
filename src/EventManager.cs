/*
 * Static events, each raised by a static method that skips the call when nothing is subscribed.
 * onPlayGame decides from input and the flags in LoseGame and GameController whether to raise the
 * play event.
 */
using UnityEngine;

//SUBSCRIPTION MODEL
public class EventManager : MonoBehaviour
{
	//PLAY
	public delegate void PlayGame();
	public static event PlayGame onPlayEvent;

	public delegate void EndLevel();
	public static event EndLevel endLevelEvent;

	public delegate void StartLevel();
	public static event StartLevel startLevelEvent;

	public static void onPlayGame()
	{
		//THIS ENSURES THE PLAY BUTTON CAN ONLY BE PRESSED ONCE AFTER A LOSE
		if(LoseGame.loseGame == false && GameController.gameStarted == false && (Input.GetButtonDown("ButtonA") || Input.GetKeyDown(KeyCode.R)) || Input.GetButtonDown("Tap"))
		{
			// Because && binds tighter than ||, a Tap press alone reaches here in any game state.
			if(onPlayEvent != null)
			{
				onPlayEvent();
			}
		}
		else if(LoseGame.loseGame == true)
		{
			if(Input.GetButtonDown("ButtonA") || Input.GetKeyDown(KeyCode.R) || Input.GetButtonDown("Tap"))
			{
				if(onPlayEvent != null)
				{
					onPlayEvent();
				}
			}
		}
	}

	public static void onEndLevel()
	{
		if(endLevelEvent != null)
		{
			endLevelEvent();
		}
	}

	public static void onStartLevel()
	{
		if(startLevelEvent != null)
		{
			startLevelEvent();
		}
	}
}
