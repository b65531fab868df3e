/*
 * On a click, plays the animations that bring back the main menu and its camera, then switches the
 * game state to the menu.
 */
using UnityEngine;

[System.Serializable]
public class BackToMenu : MonoBehaviour {


	
	public Camera MenuCamera;
	
	public Transform MainMenu;
	public BackToMenu() {
	}

	public virtual void OnMouseDown () {
		MainMenu.animation.Play("CreateMainMenu");
		MenuCamera.animation.Play("moveToMenu");
		Game.instance.currentState = PlayState.Menu;
	}
	
	public virtual void Main() {
	}

}
