using UnityEngine;
[System.Serializable]
public class WorldData : MonoBehaviour {
	// because it has to be attached on an gameobject itself we have to make sure
	// we only update the gotten name for this worlddata (on a different transform of a different
	// gameobject)
	// initialize to null!
	public string worldName;	

	// we need an an old Name so we can check if we really have to update this
	// name from the parent transform info
	private string oldWorldName;	
	public float length;
	public GameObject nextWorldCollider;
	public bool colliderIsSet = false;

	// we are using a context menu, so we have an button inside our component viewer 
	// on gameObjects
	[ContextMenu ("Update WorldData")]
	public void UpdateWorldData ()
	{
		// The name is copied from the transform only when it is unset or the transform was renamed,
		// so a name given on the transform is picked up again on the next update.
		if(worldName == null || oldWorldName != transform.name) { worldName = transform.name; oldWorldName = worldName; }
		// A collider that exists but is not flagged as set is treated as stale and removed at
		// once, because this runs in the editor.
		if(nextWorldCollider != null && !colliderIsSet) {
			DestroyImmediate(nextWorldCollider);
			nextWorldCollider = null;
		}
		if(nextWorldCollider == null) {
			// The trigger is 20 by 20 wide and 1 deep, placed at local (5, 5, 0) at the tile's
			// start. The setCurrentLevel script there receives this tile's name.
			nextWorldCollider = new GameObject("setLevelCollider");
			nextWorldCollider.transform.parent = transform;
			nextWorldCollider.AddComponent(typeof(BoxCollider));
			BoxCollider collider = (BoxCollider)nextWorldCollider.GetComponent(typeof(BoxCollider));
			collider.isTrigger = true;
			collider.size = new Vector3(20,20,1);
			nextWorldCollider.transform.localPosition = new Vector3(5,5,0);
			nextWorldCollider.AddComponent(typeof(setCurrentLevel));
			setCurrentLevel script = (setCurrentLevel)nextWorldCollider.GetComponent(typeof(setCurrentLevel));
			script.worldName = worldName;
			colliderIsSet = true;
		}
		// A trigger kept from an earlier update takes the current name as well.
		((setCurrentLevel)nextWorldCollider.GetComponent(typeof(setCurrentLevel))).worldName = worldName;
	}
}
