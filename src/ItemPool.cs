using UnityEngine;
using System.Collections;

/// <summary>
/// Four pooled power-ups, instantiated from Resources prefabs, alternating between lightning and
/// speed types.
/// </summary>
public class ItemPool : MonoBehaviour {
	
	
	// 4 items to start with
	public static int poolSize = 4;
	
	public GameObject[] itemType; 

	public static GameObject[] items;
	int randItemType;
	public static ArrayList itemTypeList = new ArrayList(); 



	void Start ()
	{
		//WE CREATE THE POOL SIZE OF ITEMS HERE, SO INSTEAD OF CREATING ITEMS EVERYTIME THE GAME RUNS
		//WE REPOSITION THE ITEM POSITION OUT OF CAMERAS FIELD OF VIEW

		items = new GameObject[poolSize];

		// Overwrites any inspector-assigned itemType; the array must hold at least poolSize
		// entries.
		itemType = new GameObject[poolSize];
		itemType[0] = (GameObject)Resources.Load("SimpleYellow");
		itemType[1] = (GameObject)Resources.Load("SimpleBlue");
		itemType[2] = (GameObject)Resources.Load("SimpleYellow");
		itemType[3] = (GameObject)Resources.Load("SimpleBlue");

		for (int i = 0; i < poolSize; i++) 
		{
			//DESIRED VARIABLE TO CLONE
			items[i] = (GameObject)Instantiate (itemType[i]);
			
			//TO KEEP HIERARCHY TIDY
			items[i].transform.parent = this.gameObject.transform;
			
			//HIDE THEM OUT OF CAMERAS FIELD OF VIEW
			items[i].SetActive(false);
		}

		//ORDER OF ITEMS TO BE DROPPED
		itemTypeList.Add("LightningBlock");
		itemTypeList.Add("InvincibleSpeedBlock");
		itemTypeList.Add("LightningBlock");
		itemTypeList.Add("InvincibleSpeedBlock");
	}

	public static void ActivateItem(Vector3 pos, Vector3 rot)
	{
		for(int i = 0; i < poolSize; i++)
		{
            //MAKE SURE THE ITEM BEING PRODUCED ISNT THE SAME AS THE PREVIOUSLY PRODUCED ITEM
            if (items[i].activeInHierarchy == false && items[i].tag.Equals(itemTypeList[1]) == false)
			{
				//ITEMS ARENT BEING USED BUT BEING REPOSITIONED, THEREFORE MAKES IT VISIBLE AGAIN
				items[i].SetActive(true);
				
				//SPAWN ITEM IN SPECIFIED POSITION
				items[i].transform.position = pos;
				items[i].transform.eulerAngles = rot;

				//TO CHECK CONSECUTIVE ITEMS ARENT RECEIVED
				itemTypeList.Add(items[i].tag);
				// Drops the oldest entry so the list keeps a fixed length.
				itemTypeList.RemoveAt(0);

				
				return;
			}	
		}
	}

	//MOVES ALL ITEMS OUT OF CAMERA FIELD OF VIEW
	public static void DeactivateAllItems()
	{
		for(int i = 0; i < poolSize; i++)
		{
			if(items[i].activeInHierarchy == true)
			{
				items[i].SetActive(false);
			}
		}
	}
}
