/*
 * Editor action that adds a WorldData if absent and sets its length to the z distance from start
 * to end: start at z 5 and end at z 45 give 40.
 */
using UnityEngine;

[System.Serializable]
public class setModel : MonoBehaviour {

	public Transform start;
	public Transform end;
	 
		[ContextMenu ("Update Model")]
   public virtual void UpdateModel () {
   	if(gameObject.GetComponent(typeof(WorldData)) as WorldData == null)
   		gameObject.AddComponent(typeof(WorldData));
   	if((gameObject.GetComponent(typeof(WorldData)) as WorldData).length != end.position.z - start.position.z)
   		(gameObject.GetComponent(typeof(WorldData)) as WorldData).length = end.position.z - start.position.z; 
   }
}
