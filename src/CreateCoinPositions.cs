/*
 * Copies the world position and Euler rotation of each child of coins into static arrays at Start,
 * so PlaceCoins can use them as spawn slots. Slot 0 stays a zero vector.
 */
using UnityEngine;

public class CreateCoinPositions : MonoBehaviour {
    public GameObject coins;
    private Component[] coinTransforms;
    public static Vector3[] coinPositions;
    public static Vector3[] coinRotations;
    private int numberOfFaces = 13;
    
    // Use this for initialization
    void Start () {
        coinTransforms = coins.GetComponentsInChildren<Transform> ();
        coinPositions = new Vector3[numberOfFaces];
        coinRotations = new Vector3[numberOfFaces];
        
        // Starts at 1 because GetComponentsInChildren returns the parent's own Transform first, so
        // children fill slots 1 to 12.
        for (int i = 1; i < numberOfFaces; i++) {
            float x = coinTransforms[i].transform.eulerAngles.x;
            float y = coinTransforms[i].transform.eulerAngles.y;
            float z = coinTransforms[i].transform.eulerAngles.z;
            Vector3 coinVector = new Vector3 (x, y, z);
            coinTransforms[i].transform.eulerAngles = coinVector;
            coinPositions[i] = coinTransforms[i].transform.position;
            coinRotations[i] = coinTransforms[i].transform.eulerAngles;
        }
    }
}
