using UnityEngine;
using System.Collections;

/// <summary>
/// Lightning pickup: clears all active cubes and briefly brightens the main light.
/// </summary>
public class LightningFlash : MonoBehaviour 
{

	AudioSource audioC;

	void Awake()
	{
		//GET REFENCES TO THE COMPONENTS
		audioC = this.GetComponent<AudioSource>();
	}

	void OnTriggerEnter(Collider ball)
	{
		//IF ITEM TOUCHES BALL, THEN INITIATE EFFECTS
		if(ball.tag == "Ball" || ball.tag == "InvincibleSpeed")
		{
			CubePool.DeactivateAllCubes();
			audioC.Play();
			StartCoroutine("Flash");
		}
	}

	void Update()
	{
		//SLOW DOWN AUDIO IF PAUSE AT BUTTON IS PRESSED, OTHERWISE AUDIO WILL PLAY WHEN AUDIO SHOULD BE PAUSED
		if(Time.timeScale == 0)
		{
			audioC.pitch = 0;
		}
		else
		{
			audioC.pitch = 1;
		}
	}

	IEnumerator Flash()
	{
		//THIS ITEM CAUSES THE BALL'S LIGHT SOURCE TO FLICKER THEREFORE MAKING IT HARDER TO SEE OBJECTS COMING

		//ITEM EFFECT
		float intensityA = 1.2f;
		float intensityB = 3;
		float t = 1;
		
		// With t = 1 the Lerp returns intensityB, so the light jumps to 3 then after 0.1 seconds
		// to 1.2.
		GameController.mainLight.intensity = Mathf.Lerp(intensityA, intensityB, t);
		
		yield return new WaitForSeconds(0.1f);
		
		//THEN BACK TO ORIGINAL
		GameController.mainLight.intensity = Mathf.Lerp(intensityB, intensityA, t);
	}
}
