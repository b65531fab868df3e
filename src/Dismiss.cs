/*
 * Closes the options menu. Restarting the quality counter resets it to the active level, so an
 * unapplied choice is discarded; then it plays the return animations and sets the state to Menu.
 */
using UnityEngine;

[System.Serializable]
public class Dismiss : MonoBehaviour {
	public QualityCounter qualityCounterScript;
	public Camera MenuCamera;
	public Transform MainMenu;
	public Transform OptionsMenu;

	public virtual void  OnMouseDown (){
		qualityCounterScript.Start();
		MainMenu.animation.Play("CreateMainMenu");
		MenuCamera.animation.Play("moveToMenuFromOptions");
		OptionsMenu.animation.Play("RemoveOptionsMenu");
		Game.instance.currentState=PlayState.Menu;
	}
}
