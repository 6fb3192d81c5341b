using UnityEngine;

/// <summary>
/// Returns a cube to the pool after lifeTime seconds of being active.
/// </summary>
public class DisableCubes : MonoBehaviour 
{

	//MOVES CUBE GAMEOBJECT BACK TO THE POOL IF IT HAS BEEN ON SCREEN FOR TOO LONG
	public float lifeTime;
	float timer;

	void OnEnable()
	{
		// Restarts the countdown each time the pooled cube is reactivated.
		timer = Time.time;
	}

	void Update () 
	{
		if(Time.time > timer + lifeTime)
		{
			timer = Time.time;
			
			this.gameObject.SetActive(false);
		}
	}
}
