/*
 * Builds 100 coin instances once at Start, inactive and parented here, so that play reuses them
 * instead of instantiating. The static methods scan the shared array, so they need Start to have
 * run first.
 */
using UnityEngine;

public class CoinPool : MonoBehaviour {
    public GameObject coin;
    public static GameObject[] coins;
    public static int poolSize = 100;
    
    // Use this for initialization
    void Start () {
        coins = new GameObject[poolSize];
        for (int i = 0; i < poolSize; i++) {
            var obj = (GameObject)Instantiate(coin);
            obj.transform.parent = gameObject.transform;
            coins[i] = obj;
            coins[i].SetActive(false);
        }
    }
    
    public static void ActivateCoin(Vector3 pos, Vector3 rot) {
        for (int i = 0; i < poolSize; i++) {
            // Only the first inactive coin is taken; when all 100 are active the request is
            // dropped.
            if (!coins[i].activeInHierarchy) {
                coins[i].SetActive(true);
                coins[i].transform.position = pos;
                coins[i].transform.eulerAngles = rot;
                break;
            }
        }
    }
    
    public static void DeactivateAllCoins () {
        for (int i = 0; i < poolSize; i++) {
            if (coins[i].activeInHierarchy) {
                coins[i].SetActive(false);
            }
        }
    }
}
