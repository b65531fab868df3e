/*
 * Options button: hides the main menu, moves the camera to the options view, shows the options
 * menu and sets the state to Options.
 */
using UnityEngine;

[System.Serializable]
public class goToOptions : MonoBehaviour {
	public Camera MenuCamera;
	public Transform MainMenu;
	public Transform OptionsMenu;
	
	public virtual void  OnMouseDown (){
		MainMenu.animation.Play("removeMainMenu");
		MenuCamera.animation.Play("moveToOptions");
		OptionsMenu.animation.Play("CreateOptionsMenu");
		Game.instance.currentState=PlayState.Options;
	}
}
