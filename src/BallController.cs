/*
 * Pushes the ball sideways each frame, by the camera's yaw or the arrow keys, and shows that yaw
 * in a UI text.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallController : MonoBehaviour
{

	private Rigidbody rb;

	public GameObject cameraGameObject;
	public Text rotationText;

	public float speed = 1000f;


	// Use this for initialization
	void Awake()
	{
		// Cached once, because Update adds force to it every frame.
		rb = GetComponent<Rigidbody> ();
	}

	// Update is called once per frame
	void Update()
	{
		Vector3 cameraRotation = cameraGameObject.transform.localEulerAngles;
		// localEulerAngles gives 0 to 360, so the bands below sit around 180, and a yaw near 0
		// counts as under 168.25.
		float cameraYRotation = cameraRotation.y;

		rotationText.text = cameraYRotation.ToString ();
		
		// Only the first matching branch applies, and the push grows further from 180: 400, 550,
		// 750, then speed. Between 176 and 184 no force is added unless a key is held. For yaw
		// 170, the first four ranges fail and 750 pushes right.
		if (Input.GetKey(KeyCode.LeftArrow) || (cameraYRotation <= 176 && cameraYRotation > 174.5))
			rb.AddForce (Vector3.right * 400 * Time.deltaTime);
		else if (Input.GetKey(KeyCode.RightArrow) || (cameraYRotation >= 184 && cameraYRotation < 185.5))
			rb.AddForce (-Vector3.right * 400 * Time.deltaTime);
		else if (Input.GetKey(KeyCode.LeftArrow) || (cameraYRotation <= 174.5 && cameraYRotation > 171))
			rb.AddForce (Vector3.right * 550 * Time.deltaTime);
		else if (Input.GetKey(KeyCode.RightArrow) || (cameraYRotation >= 185.5 && cameraYRotation < 189))
			rb.AddForce (-Vector3.right * 550 * Time.deltaTime);
		else if (Input.GetKey(KeyCode.LeftArrow) || (cameraYRotation <= 171 && cameraYRotation > 168.25))
			rb.AddForce (Vector3.right * 750 * Time.deltaTime);
		else if (Input.GetKey(KeyCode.RightArrow) || (cameraYRotation >= 189 && cameraYRotation < 191.75))
			rb.AddForce (-Vector3.right * 750 * Time.deltaTime);
		else if (Input.GetKey(KeyCode.LeftArrow) || (cameraYRotation <= 168.25))
			rb.AddForce (Vector3.right * speed * Time.deltaTime);
		else if (Input.GetKey(KeyCode.RightArrow) || (cameraYRotation >= 191.75))
			rb.AddForce (-Vector3.right * speed * Time.deltaTime);
	}

}
