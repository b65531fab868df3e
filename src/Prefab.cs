/*
 * Keeps one copy of prefab as a child: InstantiateNew destroys every child, then spawns a fresh
 * copy at this transform's position and rotation.
 */
using UnityEngine;

[System.Serializable]
public class Prefab : MonoBehaviour {
	public GameObject prefab;
	private GameObject go; 
	public virtual void InstantiateNew () {
		DestroyAllChildren();
	     go = Instantiate(prefab,transform.position, transform.rotation) as GameObject;
	     go.transform.parent= transform;
	}
	
	public virtual void DestroyAllChildren () {
		while(transform.childCount>0){
			DestroyImmediate(transform.GetChild(0).gameObject); 
		}
         go=null;
	}
}
