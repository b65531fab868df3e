/*
 * Each frame, puts this tile on the z axis at tileIndex times its scaled mesh width: width 4 at
 * index 3 gives z = 12.
 */
using UnityEngine;

[System.Serializable]
public class setTileInWorld : MonoBehaviour {
	public Vector3 size;
	public int tileIndex;
	
	public virtual void Start () {
	
	}
	
	public virtual void Update () {
		size = (GetComponent(typeof(MeshFilter)) as MeshFilter).mesh.bounds.size;
		size.Scale(transform.lossyScale);
		transform.position = new Vector3(0,0,(size.x)*tileIndex);
	}

}
