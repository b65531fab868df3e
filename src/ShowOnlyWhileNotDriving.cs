using UnityEngine;

/**
*
* This script is for freetime purposes, where we want to hide all
* gui elements if the player is driving, but not showing the menu.
* if the player is not on the road, all gui elements get showed. 
*/

[System.Serializable]
public class ShowOnlyWhileNotDriving : MonoBehaviour {

	private bool isShown;
	public Renderer[] ObjectsToHide;

	public void Start () {
		isShown = true;
	}

	public void Update () {
		// isShown is checked so the renderer loops run only when the road state actually changes.
		if(!isShown && !Game.instance.isOnRoad()) activate();
		else if(isShown && Game.instance.isOnRoad()) deactivate();
	}

	private void deactivate(){
		for(int i = 0; i < ObjectsToHide.Length; i++)
			ObjectsToHide[i].enabled = false;
		isShown = false;
	}

	private void activate(){
		for(int i = 0; i < ObjectsToHide.Length; i++)
			ObjectsToHide[i].enabled = true;
		isShown = true;
	}

	[ContextMenu ("getAllRenderer")]
	public void getAllRenderer(){
		ObjectsToHide = gameObject.GetComponentsInChildren<Renderer>();
	}
}
