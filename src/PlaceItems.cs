/*
 * Spawns pooled items at random ring slots while a level runs. HandleStartLevel, raised by
 * EventManager's start event, schedules repeating SpawnItem calls after a 5 to 10 s delay, and
 * HandleEndLevel cancels them. Each item keeps its slot's x and y and is placed at the camera's z
 * minus itemDistanceFromCamera.
 */
using UnityEngine;
using System;

public class PlaceItems : MonoBehaviour
{

    private float secondsBetweenItems;
    private float secondsUntilFirstItem;

    private Vector3 itemPosition;
    private Vector3 itemRotation;

    public float itemDistanceFromCamera;

    public GameObject ball;
    public GameObject cameraObject;


    void OnEnable()
    {
        // Use this for initialization (called before Start)

        secondsBetweenItems = UnityEngine.Random.Range(7f, 10f);
        secondsUntilFirstItem = UnityEngine.Random.Range(5f, 10f);

        //when calling level end - easiest way to minimise errors
        EventManager.endLevelEvent += HandleEndLevel;
        EventManager.startLevelEvent += HandleStartLevel;
    }

    void OnDisable()
    {
        EventManager.endLevelEvent -= HandleEndLevel;
        EventManager.startLevelEvent -= HandleStartLevel;
    }

    void HandleEndLevel()
    {
        CancelInvoke();
    }

    void HandleStartLevel()
    {
        CancelInvoke();//just incase

        //offset spawning start up time
        secondsUntilFirstItem = UnityEngine.Random.Range(5f, 10f);
        // The period is read here, so the 15 to 20 s value set by SpawnItem only takes effect at
        // the next level start. The first level uses the 7 to 10 s value from OnEnable.
        InvokeRepeating("SpawnItem", secondsUntilFirstItem, secondsBetweenItems);
    }


    private void SpawnItem()
    {
        if (!LoseGame.loseGame && GameController.gameStarted)
        {

            // Slots 1 to 12, since the upper bound is excluded.
            int rand = UnityEngine.Random.Range(1, 13);
            itemPosition = CreateItemPositions.itemPositions[rand];
            itemRotation = CreateItemPositions.itemRotations[rand];
            ItemPool.ActivateItem(new Vector3(itemPosition.x, itemPosition.y,
                cameraObject.transform.position.z - itemDistanceFromCamera), itemRotation);
            secondsBetweenItems = UnityEngine.Random.Range(15f, 20f);
        }
    }


}
