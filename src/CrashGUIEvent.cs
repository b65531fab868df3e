using UnityEngine;
using System.Collections;

public partial class CrashGUI {

	/// <summary>
	/// The new-car event: the car just unlocked is shown through the menu camera, then the run's
	/// view and its state come back and the buttons appear as they do without the event.
	/// </summary>
	private IEnumerator showEvent () {
		PlayState runState = Game.instance.currentState;
		Game.instance.currentState = PlayState.NewCarEvent;
		this.carChooser.currentCar = PlayerPrefs.GetInt("unlocked");
		this.carChooser.changeToCar();
		this.MainCamera.enabled = false;
		this.MenuCamera.enabled = true;
		yield return (new WaitForSeconds(this.timeToSleepInSeconds));
		this.MenuCamera.enabled = false;
		this.MainCamera.enabled = true;
		Game.instance.currentState = runState;
		StartCoroutine(this.showButtonsWithLag());
	}
	
	/// <summary>
	/// Leaves the run-over screen for the garage, with the run reset as Restart does.
	/// </summary>
	private void Back () {
		this.MainCamera.enabled = false;
		this.MenuCamera.enabled = true;
		Game.instance.currentState = PlayState.Garage;
		this.reset();
	}
}
