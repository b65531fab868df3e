/*
 * Play button: hides the main menu, moves the menu camera to the garage, shows the car chooser and
 * sets the state to Garage.
 */
using UnityEngine;

[System.Serializable]
public class Play : MonoBehaviour {
	public Camera MenuCamera;
	public Transform MainMenu;
	public Transform CarChooser;

	public virtual void  OnMouseDown (){
		MainMenu.animation.Play("removeMainMenu");
		MenuCamera.animation.Play("moveToGarage");
		this.CarChooser.animation.Play("EnableCarChooser");
		Game.instance.currentState=PlayState.Garage;
	}
}
