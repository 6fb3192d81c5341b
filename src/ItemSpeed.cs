using UnityEngine;

/// <summary>
/// Moves an item down its local up axis at a fixed inspector speed, scaled by frame time.
/// </summary>
public class ItemSpeed : MonoBehaviour 
{

	//MOVES THE ITEMS DOWN TO MATCH THE CUBE SPEED
	public float speed;

	void Update () 
	{
		transform.Translate(-Vector3.up * Time.deltaTime * speed);
	}
}
