using UnityEngine;

/// <summary>
/// Fixed pool of cubes created once in Start; other scripts call the static methods, so they must
/// not run before Start has filled the array.
/// </summary>
public class CubePool : MonoBehaviour
{

	// 100 cubes to start with
	public static int poolSize = 100;

	public GameObject cube; 
	Vector3 targetSize = new Vector3(0.4f, 0.4f, 0.4f);
	public static GameObject[] cubes;
	static GameObject currentCube;

	void Start ()
	{
		//WE CREATE THE POOL SIZE OF CUBES HERE, SO INSTEAD OF CREATING CUBES EVERYTIME THE GAME RUNS
		//WE REPOSITION THE CUBE POSITION OUT OF CAMERAS FIELD OF VIEW

		cubes = new GameObject[poolSize];
	
		for (int i = 0; i < poolSize; i++) 
		{
			//DESIRED VARIABLE TO CLONE
			cubes[i] = (GameObject)Instantiate (cube);

			//TO KEEP HIERARCHY TIDY
			cubes[i].transform.parent = this.gameObject.transform;
			//HIDE THEM OUT OF CAMERAS FIELD OF VIEW
			cubes[i].SetActive(false);
		}
	}

	public static void ActivateCube(Vector3 pos, Vector3 rot)
	{
		// Takes the first inactive cube; if all poolSize cubes are active, the call returns
		// without spawning anything.
		for(int i = 0; i < poolSize; i++)
		{
			if(cubes[i].activeInHierarchy == false)
			{
				//ITEMS ARENT BEING USED BUT BEING REPOSITIONED, THEREFORE MAKES IT VISIBLE AGAIN
				cubes[i].SetActive(true);
					
				//SPAWN CUBE IN SPECIFIED POSITION
				cubes[i].transform.position = pos;
				cubes[i].transform.eulerAngles = rot;
					
				//GET CURRENT CUBE BEING SPAWNED AT THE MOMENT
				currentCube = cubes[i];
					
				// Return after one cube so each call activates at most one.
				return;
			}	
		}
	}

	//MOVES ALL CUBES OUT OF CAMERA FIELD OF VIEW
	public static void DeactivateAllCubes()
	{
		for(int i = 0; i < poolSize; i++)
		{
			if(cubes[i].activeInHierarchy == true)
			{
				cubes[i].SetActive(false);
			}
		}

		// Clearing the cubes also resets placement state in PlaceCubes, so callers get both from
		// one call.
		PlaceCubes.resetDiamondClassVariables();
	}
}
