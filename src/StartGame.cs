using UnityEngine;

/// <summary>
/// The garage's start button: switches to the run's camera and starts driving the chosen car,
/// unless that car is locked.
/// </summary>
[System.Serializable]
public class StartGame : MonoBehaviour {
	public Camera MainCamera;
	public Camera MenuCamera;

	public virtual void OnMouseDown () {
		if(Game.instance.CarChooserScript.isUnlocked() == 0) return;
		MenuCamera.enabled = false;
		MainCamera.enabled = true;
		Game.instance.currentState = PlayState.Driving;
	}
}
