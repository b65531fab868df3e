/*
 * Plays the clip indexed by the chosen car, swapping on car change and stopping in garage, menu
 * and options.
 */
using UnityEngine;

[System.Serializable]
public class Radio : MonoBehaviour {
	public int lastcarID;
	public AudioClip[] radios;

	public void Start() {
		lastcarID = 0;
	}
	public void Update () {
		if(lastcarID != Game.instance.CarChooserScript.currentCar) {
			lastcarID = Game.instance.CarChooserScript.currentCar;
			// The car ID must be a valid index into radios.
			audio.clip = radios[lastcarID];
		}
		if(Game.instance.currentState != PlayState.Garage && Game.instance.currentState != PlayState.Menu && Game.instance.currentState != PlayState.Options) {
			if(!audio.isPlaying) audio.Play();
		} else {
			audio.Stop();
		}
	}
}
