/*
 * Every four seconds, while the game has started and is not lost, activates a pooled coin at a
 * random recorded slot, moved to a fixed depth from the camera.
 */
using UnityEngine;

public class PlaceCoins : MonoBehaviour {
    public GameObject ball;
    public static Vector3 coinPosition;
    public static Vector3 coinRotation;
    public static float coinDistanceFromCamera = 40f;
    private float secondsBetweenCoins = 0.05f;
    public static GameObject cameraObject;

    void Start () {
        cameraObject = GameObject.Find ("NormalCamera");
        secondsBetweenCoins = 4.0f;
        InvokeRepeating ("SpawnCoin", secondsBetweenCoins, secondsBetweenCoins);
    }

    private void SpawnCoin () {
        if (!LoseGame.loseGame && GameController.gameStarted) {
            // Integer Random.Range excludes 13, so slots 1 to 12 are drawn.
            activateCoinQuickly (Random.Range (1, 13));
        }
    }

    public static void activateCoinQuickly (int coinNum)
    {
        coinPosition = CreateCoinPositions.coinPositions [coinNum];
        coinRotation = CreateCoinPositions.coinRotations [coinNum];
        // Keeps the slot's x and y but puts z 40 below the camera's, so a camera at z 100 gives z
        // 60.
        CoinPool.ActivateCoin(new Vector3(coinPosition.x, coinPosition.y, cameraObject.transform.position.z - coinDistanceFromCamera), coinRotation);
    }
}
