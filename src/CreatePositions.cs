/*
 * Start copies the world position and Euler angles of the first 17 transforms under the cubes
 * object into static arrays that other scripts can read.
 */
using UnityEngine;


public class CreatePositions : MonoBehaviour {

	public GameObject cubes;
	Component[] cubeTransforms;


	public static Vector3[] cubePositions;
	public static Vector3[] cubeRotations;

	int numberOfFaces = 17;

	// Use this for initialization
	void Start () {

		// The result includes the cubes object's own transform at index 0, and the loop throws if
		// fewer than 17 are found.
		cubeTransforms = cubes.GetComponentsInChildren<Transform>();

		cubePositions = new Vector3[numberOfFaces];
		cubeRotations = new Vector3[numberOfFaces];

		for (int faceIndex = 0; faceIndex < numberOfFaces; faceIndex++) {
	

			float xrotation = cubeTransforms [faceIndex].transform.eulerAngles.x;
			float yrotation = cubeTransforms [faceIndex].transform.eulerAngles.y;
			float zrotation = cubeTransforms [faceIndex].transform.eulerAngles.z;

			Vector3 rotation = new Vector3 (xrotation, yrotation, zrotation);

			// Writes back the angles just read, so the stored rotation matches what eulerAngles
			// reports.
			cubeTransforms [faceIndex].transform.eulerAngles = rotation;

			cubePositions [faceIndex] = cubeTransforms [faceIndex].transform.position;
			cubeRotations [faceIndex] = cubeTransforms [faceIndex].transform.eulerAngles;
		}

		

	}
}
