using UnityEngine;


public class CreateItemPositions : MonoBehaviour {

	public GameObject items;
	Component[] itemTransforms;


	/// <summary>
	/// Static for other scripts to read; rebuilt on each Start.
	/// </summary>
	public static Vector3[] itemPositions;
	public static Vector3[] itemRotations;

	int numberOfFaces = 13;

	// Use this for initialization
	void Start () {

		// The result includes the items object's own transform first, and must hold at least 13
		// entries or the loop throws.
		itemTransforms = items.GetComponentsInChildren<Transform>();

		itemPositions = new Vector3[numberOfFaces];
		itemRotations = new Vector3[numberOfFaces];

		for (int faceIndex = 0; faceIndex < numberOfFaces; faceIndex++) {
	

			float xrotation = itemTransforms [faceIndex].transform.eulerAngles.x;
			float yrotation = itemTransforms [faceIndex].transform.eulerAngles.y;
			float zrotation = itemTransforms [faceIndex].transform.eulerAngles.z;

			Vector3 rotation = new Vector3 (xrotation, yrotation, zrotation);

			itemTransforms [faceIndex].transform.eulerAngles = rotation;

			itemPositions [faceIndex] = itemTransforms [faceIndex].transform.position;
			itemRotations [faceIndex] = itemTransforms [faceIndex].transform.eulerAngles;
		}

		

	}
}
