using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TransformData {
	public Vector3 originalPosition;
	public Vector3 originalSize;
	public Quaternion originalRotation;
}

[System.Serializable]
public class ReleaseMeWorld : MonoBehaviour {

	[System.NonSerialized]
	private static int additionalDistance = 20;
	public float size;

	public GameObject[] AllObjects;
	public TransformData[] AllObjectsData;

	public GameObject[] AllReleaseMeObjects;

	// use this as Constructor!
	public void Start() {
		size = gameObject.GetComponent<WorldData>().length;
	}

	/**
	This method is just hiding the gameobject of that she is attached on when the
	player is far away enough, so that the next world tile can be set. If all objects
	will be deactivated, we can reuse them then with an enable call.
	*/
	public void FixedUpdate()
	{
		// The tile hides once the player is past its end plus a fixed margin. For example, a tile
		// at z 100 with size 50 hides when the player passes z 170.
		if(Game.instance.Player.transform.position.z > gameObject.transform.position.z + size + additionalDistance)
			gameObject.SetActive(false);
	}

	/// <summary>
	/// This runs only from the editor menu, so the arrays are baked into the tile before play.
	/// </summary>
	[ContextMenu("Find All Objects")]
	public void FindAllObjects () {
		List<GameObject> allObjects = new List<GameObject>();
		Component[] objsWithReleaseMeScripts = GetComponentsInChildren(typeof(ReleaseMeObject));
		AllReleaseMeObjects = new GameObject[objsWithReleaseMeScripts.Length];
		int i;
		for (i = 0; i < objsWithReleaseMeScripts.Length;  i++)
			AllReleaseMeObjects[i] = objsWithReleaseMeScripts[i].gameObject;

		Component[] coins = GetComponentsInChildren(typeof(Coin));
		for (int j = 0; j < coins.Length;  j++)
			allObjects.Add(coins[j].gameObject);

		Component[] gasStations = GetComponentsInChildren(typeof(gas));
		for (int k = 0; k < gasStations.Length;  k++)
			allObjects.Add(gasStations[k].gameObject);

		Component[] rocks = GetComponentsInChildren(typeof(AgressiveRock));
		for (int l = 0; l < rocks.Length;  l++)
			allObjects.Add(rocks[l].gameObject);

		// Cones are found by exact name. An object that is also a coin, gas station or rock gets
		// listed twice.
		Component[] transforms = GetComponentsInChildren(typeof(Transform));
		for (int m = 0; m < transforms.Length;  m++){
			if(transforms[m].gameObject.name == "cone") allObjects.Add(transforms[m].gameObject);
		}

		AllObjects = allObjects.ToArray();
		// AllObjectsData is index-aligned with AllObjects; Enable relies on the two arrays having
		// the same order and length.
		AllObjectsData = new TransformData[AllObjects.Length];
		for (i = 0; i < AllObjectsData.Length;  i++)
		{
			TransformData currentObjectData = new TransformData();
			currentObjectData.originalPosition = AllObjects[i].transform.localPosition;
			currentObjectData.originalRotation = AllObjects[i].transform.localRotation;
			currentObjectData.originalSize = AllObjects[i].transform.localScale;

			AllObjectsData[i] = currentObjectData;
		}
	}

	public void Enable () {
		// reset all objects in this tile (coins can be moved, for example by collecting them)
		int i;
		for (i = 0; i < AllObjects.Length; i++){
			// Velocity is cleared before the transform is restored, so a moved object does not
			// keep drifting after it is placed back.
			if(AllObjects[i].rigidbody != null) AllObjects[i].rigidbody.velocity = Vector3.zero;
			AllObjects[i].transform.localRotation = AllObjectsData[i].originalRotation;
			AllObjects[i].transform.localPosition = AllObjectsData[i].originalPosition;
			AllObjects[i].transform.localScale    = AllObjectsData[i].originalSize;
			AllObjects[i].SetActive(true);
		}
		// reenable all objects that have been deactived on collecting, hitting etc.
		// e.g.: coins, trees, rocks
		for (i = 0; i < AllReleaseMeObjects.Length;  i++)
			AllReleaseMeObjects[i].SetActive(true);
	}
}
