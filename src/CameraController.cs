/*
 * Moves the tunnel along its negative forward axis once the game has started, and keeps the camera
 * at a fixed offset from the ball.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	private Rigidbody rb;
	public static float speed;

	public GameObject tunnel;
	public GameObject ball;

	// Use this for initialization
	void Start () {
		speed = 25f;
		rb = GetComponent<Rigidbody> ();
	}
	
	// Update is called once per frame
	void Update () {

		if (GameController.gameStarted)
			tunnel.transform.Translate (-Vector3.forward * Time.deltaTime * speed);
		// Z follows the tunnel plus 25, not the ball.
		rb.MovePosition (new Vector3(ball.transform.position.x + 5.75f, ball.transform.position.y - 1.08f, tunnel.transform.position.z + 25));
		
	}
}
