using UnityEngine;

/**
*
* This script shows the attached renderers only while the game
* is in a certain play state and hides them in all other states.
*/

[System.Serializable]
public class ShowOnlyInCertainPhase : MonoBehaviour {

	public PlayState activePlaystate;
	private bool isShown;
	public Renderer[] ObjectsToHide;

	public void Start () {
	}

	public void Update () {
		// The else-if condition always holds when reached. Both paths check each renderer and
		// write only on change, so they run every frame at little cost.
		if(Game.instance.currentState == activePlaystate) activate();
		else if(Game.instance.currentState != activePlaystate) deactivate();
	}

	private void deactivate(){
		for (int i = 0; i < ObjectsToHide.Length; i++)
			if (ObjectsToHide[i].enabled) ObjectsToHide[i].enabled = false;
	}

	private void activate(){
		for (int i = 0; i < ObjectsToHide.Length; i++)
			if (!ObjectsToHide[i].enabled) ObjectsToHide[i].enabled = true;
	}

	[ContextMenu ("getAllRenderer")]
	public void getAllRenderer(){
		ObjectsToHide = gameObject.GetComponentsInChildren<Renderer>();
	}
}
