using UnityEngine;

[System.Serializable]
public class PositionTile : MonoBehaviour {
	public bool positionThisTile;
	public Transform model;
	
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if(positionThisTile){
			var modelWidth = model.renderer.bounds.size.x/2;
			// set Model to center of Tile
			Vector3 localPosition = model.localPosition;
			// Shifts the model by half its width so its edge lines up with the tile origin.
			localPosition.x = modelWidth;
			model.localPosition = localPosition;
			localPosition = model.localPosition;
			localPosition.y = 0;
			model.localPosition = localPosition;
			
			// set position relative to tile
			modelWidth = model.renderer.bounds.size.x/2;
			localPosition = model.localPosition;
			localPosition.z = modelWidth;
			model.localPosition = localPosition;
		}
	}
}
