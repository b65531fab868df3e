/*
 * Builds a row of tile copies in edit mode once lastTileIndex is not -1. It ensures a WorldData
 * and a modelParent exist, reads the tile size, and replaces the old tiles. It then stores the
 * row's length on WorldData.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode()]
public class Tiler : MonoBehaviour {
	public int tiles;
	public Vector3 size;
	public float ModelPosX;
	/// <summary>
	/// -1 blocks rebuilding; createWorld sets it to tiles after each build.
	/// </summary>
	public int lastTileIndex = -1;
	public Transform prefab;
	public float width = 1;
	public float widthDecreaser;
	private float lastWidth;
	private WorldData worldData;
	private GameObject ModelParent;
	private float lastModelPosX;
	private Transform[] currentTiles;

	public virtual void Start () {
		if(!Application.isPlaying) currentTiles = new Transform[0];
	}
	
	public virtual void Update () {
		if(!Application.isPlaying && lastTileIndex!=-1)
			if(lastTileIndex != tiles || lastWidth != width || lastModelPosX != ModelPosX){
				// Order matters: createWorld needs ModelParent, and setSizeOnReleaseMe needs
				// worldData plus the size read by checkSize.
				getWorldData();
				getModelParent();
				checkSize();
				createWorld();
				setSizeOnReleaseMe();
			}
	}
	
	public virtual void getWorldData () {
		if(gameObject.GetComponent(typeof(WorldData)) as WorldData == null)
			gameObject.AddComponent(typeof(WorldData));
		if(worldData == null)
			worldData = gameObject.GetComponent(typeof(WorldData)) as WorldData;
	}
	
	public virtual void getModelParent () {
		if(transform.FindChild("modelParent") != null)
			ModelParent = transform.FindChild("modelParent").gameObject;
		else{
			ModelParent = new GameObject("modelParent");
			ModelParent.transform.parent = transform;
			ModelParent.transform.localPosition = Vector3.zero;
		}
	}
	
	public virtual void createWorld () {
		
		if(currentTiles.Length != 0){
			// Delete old model
			for (var i=0; i< currentTiles.Length; i++)
				if(currentTiles[i] != null)
					DestroyImmediate(currentTiles[i].gameObject);
		}
		
		// delete all children for empty parent
		if(ModelParent.transform.childCount != 0){
			// Replacing the whole parent removes any leftover children that currentTiles does not
			// track.
			DestroyImmediate(ModelParent);
			ModelParent = new GameObject("modelParent");
			ModelParent.transform.parent = transform;
		}
		ModelParent.transform.localPosition = Vector3.zero;
		
		currentTiles = new Transform[tiles];
		
		// decrease the width by widget to avoid small flystones
		var modifiedWidth =  (size.x-widthDecreaser);
		// Tile i goes at world z = i*modifiedWidth: size.x 10 with widthDecreaser 0.5 gives 0, 9.5
		// and 19, so each tile overlaps the next by 0.5.
		for(var i=0; i< tiles; i++){
				currentTiles[i] =Instantiate(prefab,new Vector3(transform.position.x,transform.position.y,(i*modifiedWidth)),prefab.rotation) as Transform;
				currentTiles[i].transform.parent = ModelParent.transform;
				currentTiles[i].name = ""+prefab.name+i;
		}
		lastTileIndex=tiles;
	}

	public virtual void checkSize () {
		var model =prefab.transform.Find("model");
		if(model != null){
			MeshFilter meshfilter = model.GetComponent(typeof(MeshFilter)) as MeshFilter;
			Mesh lMesh = meshfilter.sharedMesh;
			// Mesh bounds scaled by the prefab root's scale only; without a model child, size
			// keeps its old value.
			size = lMesh.bounds.size;
			size.Scale(prefab.transform.localScale);
		}
	}
	
	public virtual void setSizeOnReleaseMe(){
		// Uses the overlapped spacing that createWorld places the tiles with, so the next world
		// overlaps this one as its own tiles do.
		worldData.length = (size.x-widthDecreaser)*tiles;
	}
}
