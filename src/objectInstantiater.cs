/*
 * Editor context-menu tools that call InstantiateNew or DestroyAllChildren on each direct child
 * that has a Prefab, logging the child's name.
 */
using UnityEngine;

[System.Serializable]
public class objectInstantiater : MonoBehaviour {

	 [ContextMenu ("Do Update")]
	public virtual void doUpdate () {
	     // The new copies are parented under each child, so this object's own children stay the
	     // same during the loop.
	     foreach(Transform child in transform){
	     	if(child.GetComponent(typeof(Prefab)) as Prefab != null){
	     	(child.GetComponent(typeof(Prefab)) as Prefab).InstantiateNew();
	     	Debug.Log(child.name);
	     	};
	     }
	 }
	 
	  [ContextMenu ("Do Deleting")]
	public virtual void doDeleting () {
	     foreach(Transform child in transform){
	     	if(child.GetComponent(typeof(Prefab)) as Prefab != null){
	     	(child.GetComponent(typeof(Prefab)) as Prefab).DestroyAllChildren();
	     	Debug.Log(child.name);
	     	};
	     }
	}
}
