/*
 * Spins the coin 100 degrees per second about its local up axis and plays coinClip where a
 * Ball-tagged collider enters.
 */
using UnityEngine;

public class CoinController : MonoBehaviour {
    public AudioClip coinClip;
    private float speed = 100f;
    void Update () {
        transform.Rotate (Vector3.up, speed * Time.deltaTime);
    }
    void OnTriggerEnter(Collider ball) {
        if (ball.tag == "Ball") {
            AudioSource.PlayClipAtPoint(coinClip,gameObject.transform.position);
        }
    }
}
